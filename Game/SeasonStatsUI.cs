/*
 * Fills one row of the season stats table for a single team, reading that team's entries from the
 * per-team arrays on seasonScript by teamIndex. Start sets the team name, places the row by team
 * index and tints the user's row; the numbers appear only once SetStats is called, and SetPosition
 * can be called again to move the row to a rank.
 */
using System;
using UnityEngine;

public class SeasonStatsUI : MonoBehaviour
{
	
	public UILabel rank;
	public UILabel teamName;
	public UILabel totalYards;
	public UILabel passYards;
	public UILabel rushYards;
	public UILabel yardsAllowed;
	public UILabel passYardsAllowed;
	public UILabel rushYardsAllowed;
	public UILabel sacks;
	public UILabel turnoverMargin;
	public UILabel pointsScored;
	public UILabel pointsAllowed;
	
	public Transform trans;
	
	public SeasonHomeScript seasonScript;
	/// <summary>
	/// Indexes every per-team array on seasonScript, so it must lie within their bounds.
	/// </summary>
	public int teamIndex;
	
	// Script initialization
	void Start () {
		
		teamName.text = seasonScript.teamNames[teamIndex].ToUpper();
		
		SetPosition(teamIndex);
		
		//Highlight row if it is the player's team's row
		Color rowColor = new Color(1f,1f,0.5f);
		
		// Only the user's team row is tinted pale yellow; other rows keep their label colors.
		if (teamIndex == PersistentData.pd.userTeamIndex){
			rank.color = rowColor;
			teamName.color = rowColor;
			totalYards.color = rowColor;
			passYards.color = rowColor;
			rushYards.color = rowColor;
			yardsAllowed.color = rowColor;
			passYardsAllowed.color = rowColor;
			rushYardsAllowed.color = rowColor;
			sacks.color = rowColor;
			turnoverMargin.color = rowColor;
			pointsScored.color = rowColor;
			pointsAllowed.color = rowColor;
		}
	}
	
	// Grab season stats from the season script and populate the row
	public void SetStats () {
		
		totalYards.text = seasonScript.totalYards[teamIndex].ToString();
		passYards.text = seasonScript.passYards[teamIndex].ToString();
		rushYards.text = seasonScript.rushYards[teamIndex].ToString();
		yardsAllowed.text = seasonScript.totalYardsAllowed[teamIndex].ToString();
		passYardsAllowed.text = seasonScript.passYardsAllowed[teamIndex].ToString();
		rushYardsAllowed.text = seasonScript.rushYardsAllowed[teamIndex].ToString();
		sacks.text = seasonScript.sacks[teamIndex].ToString();
		
		string turnoverMarginString = "";
		
		// Positive margins get an explicit plus sign, so 3 shows "+3"; negative values already
		// carry a minus from ToString.
		if (seasonScript.turnoverMargin[teamIndex] > 0){
			turnoverMarginString = "+" + seasonScript.turnoverMargin[teamIndex].ToString();
		} else if (seasonScript.turnoverMargin[teamIndex] < 0){
			turnoverMarginString = seasonScript.turnoverMargin[teamIndex].ToString();
		} else {
			turnoverMarginString = "0";
		}
		
		turnoverMargin.text = turnoverMarginString;
		
		pointsScored.text = seasonScript.pointsScored[teamIndex].ToString();
		pointsAllowed.text = seasonScript.pointsAllowed[teamIndex].ToString();
		
	}
	
	// Set the position of each row based on its rank
	public void SetPosition (int i){
		
		// The rank label is 1-based, so an index of 0 shows "1".
		rank.text = (i+1).ToString();
		
		// Rows stack downward 25 units apart from y=170, so index 0 sits at 170 and index 4 at 70.
		trans.localPosition = new Vector3 (-515,170 - (25 * i),0);
	}
	
}
