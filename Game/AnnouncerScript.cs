/*
 * Speaks announcer commentary for game events that other scripts report through its public
 * methods. Each method picks a random clip from the matching AudioPool array and hands it to
 * PlayClip. PlayClip drops the request when GameSetup.announcerOn is false, the clip is null or a
 * clip is still playing, so requests never queue. Many methods first roll a random chance and may
 * stay silent. A few stop the current audio so that their call can cut in.
 */
using UnityEngine;

public class AnnouncerScript : MonoBehaviour {
	
	public GameSetup mainScript;
	public AudioPool audioPool;

	void PlayClip(AudioClip c)
	{
		// do not announce if the announcer is off
		if (!mainScript.announcerOn)
			return;
		
		// do not announce if clip is null
		if (c == null)
			return;
		
		// do not announce if clip is currently playing
		if (audio.isPlaying)
			return;
		
		// Reached only when nothing is playing, so a new clip never cuts off an earlier one here;
		// interrupting is left to the callers that Stop first.
		audio.clip = c;
		audio.Play();
	}
	
	public void PlayGameIntro()
	{
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
		// Length-1. Each pool array needs at least one entry, or the indexing throws.
		PlayClip(audioPool.gameIntro[Random.Range(0, audioPool.gameIntro.Length)]);
	}
	
	public void PlayPlayoffIntro(int round)
	{
		// Only rounds 1 to 4 have a pool; any other value plays nothing.
		switch (round)
		{
			case 1:
				PlayClip(audioPool.playoffIntro1[Random.Range(0, audioPool.playoffIntro1.Length)]);
				break;
			case 2:
				PlayClip(audioPool.playoffIntro2[Random.Range(0, audioPool.playoffIntro2.Length)]);
				break;
			case 3:
				PlayClip(audioPool.playoffIntro3[Random.Range(0, audioPool.playoffIntro3.Length)]);
				break;
			case 4:
				PlayClip(audioPool.playoffIntro4[Random.Range(0, audioPool.playoffIntro4.Length)]);
				break;
			
		}
	}
	
	public void PlayDownAndDist()		// ready for plays, between plays, etc
	{
		// Gap to the first-down marker divided by 0.4795; the 12 and 4 thresholds below compare
		// against this scaled value. Example: firstDown 10.0 and ballOn 3.0 give 7.0 / 0.4795 ≈
		// 14.6, which takes the long branch on second, third or fourth down.
		float distToFirst = (mainScript.firstDown - mainScript.ballOn) / 0.4795f;
			
		// 1ST AND 10
		if (mainScript.down == 1){
			// With the first-down line active the plain first-down call is used; without it the
			// firstGoal pool plays with no random skip.
			if (mainScript.firstDownLine.activeInHierarchy){
				
				// Random.Range(0,100) yields 0 to 99, so rolls 86 to 99 skip and the call plays 86
				// times in 100.
				if (Random.Range(0,100) > 85)
					return;
			
				PlayClip(audioPool.firstDown[Random.Range(0, audioPool.firstDown.Length)]);
			}
			else{
				PlayClip(audioPool.firstGoal[Random.Range(0, audioPool.firstGoal.Length)]);
			}
		}
		
		// 2ND AND
		else if (mainScript.down == 2){
			
			// Above 12 picks the long pool and below 4 the short pool; only the middle case has a
			// random skip.
			if (distToFirst > 12.0f){
				PlayClip(audioPool.secondLong[Random.Range(0, audioPool.secondLong.Length)]);
			}
			
			else if (distToFirst < 4.0f){
				PlayClip(audioPool.secondShort[Random.Range(0, audioPool.secondShort.Length)]);
			}
			else{
				// Plays on rolls 0 to 66, which is 67 times in 100.
				if (Random.Range(0,100) > 66)
					return;
				
				PlayClip(audioPool.secondDown[Random.Range(0, audioPool.secondDown.Length)]);
			}
		}
		
		// 3RD AND
		else if (mainScript.down == 3){
			
			if (distToFirst > 12.0f){
				PlayClip(audioPool.thirdLong[Random.Range(0, audioPool.thirdLong.Length)]);
			}
			else if (distToFirst < 4.0f){
				PlayClip(audioPool.thirdShort[Random.Range(0, audioPool.thirdShort.Length)]);
			}
			else{
				if (Random.Range(0,100) > 85)
					return;
				
				PlayClip(audioPool.thirdDown[Random.Range(0, audioPool.thirdDown.Length)]);
			}
		}
		
		// 4TH AND
		else{
			// Any down other than 1, 2 or 3, including 0 or values above 4, lands in this
			// fourth-down branch.
			if (distToFirst > 12.0f){
				PlayClip(audioPool.fourthLong[Random.Range(0, audioPool.fourthLong.Length)]);
			}
			else if (distToFirst < 4.0f){
				PlayClip(audioPool.fourthShort[Random.Range(0, audioPool.fourthShort.Length)]);
			}
			else{
				if (Random.Range(0,100) > 85)
					return;
				PlayClip(audioPool.fourthDown[Random.Range(0, audioPool.fourthDown.Length)]);
			}
		}
	}
	
	public void PlayTwoPointConSel()
	{
		PlayClip(audioPool.twoPointConSel[Random.Range(0, audioPool.twoPointConSel.Length)]);
	}
	
	public void PlayMadeTwoPointCon()
	{
		PlayClip(audioPool.madeTwoPointCon[Random.Range(0, audioPool.madeTwoPointCon.Length)]);
	}
	
	public void PlayFailedTwoPointCon()
	{
		PlayClip(audioPool.failedTwoPointCon[Random.Range(0, audioPool.failedTwoPointCon.Length)]);
	}
	
	public void PlayFailed4thDownCon()
	{
		PlayClip(audioPool.failed4thDownCon[Random.Range(0, audioPool.failed4thDownCon.Length)]);
	}
	
	public void PlayBigHit()
	{	
		// Plays on rolls 0 to 60, 61 times in 100. The other gates in this class work the same way
		// and play on every roll up to their threshold.
		if (Random.Range(0,100) > 60)
			return;
		
		PlayClip(audioPool.bigHits[Random.Range(0, audioPool.bigHits.Length)]);
	}
	
	public void PlayBlitz()
	{
		if (Random.Range(0,100) > 60)
			return;
		
		PlayClip(audioPool.blitz[Random.Range(0, audioPool.blitz.Length)]);
	}
	
	public void PlayBulletPass()
	{
		// Passes 47 times in 100.
		if (Random.Range(0,100) > 46)
			return;
		
		PlayClip(audioPool.bulletPass[Random.Range(0, audioPool.bulletPass.Length)]);
	}
	
	public void PlayCompletedLong()
	{
		PlayClip(audioPool.completedLong[Random.Range(0, audioPool.completedLong.Length)]);
	}
	
	public void PlayCompletedPass()
	{
		if (Random.Range(0,100) > 50)
			return;
		
		PlayClip(audioPool.completedPass[Random.Range(0, audioPool.completedPass.Length)]);
	}
	
	public void PlayDeflectedPass()
	{	
		// Stopping first clears isPlaying, so PlayClip does not drop this clip behind earlier
		// commentary. The stop happens even when the announcer is off, which silences whatever was
		// playing.
		audio.Stop();
		PlayClip(audioPool.deflectedPass[Random.Range(0, audioPool.deflectedPass.Length)]);
	}
	
	public void PlayDroppedPass()
	{
		PlayClip(audioPool.droppedPass[Random.Range(0, audioPool.droppedPass.Length)]);
	}
	
	public void PlayEndGame()
	{
		PlayClip(audioPool.endGame[Random.Range(0, audioPool.endGame.Length)]);
	}
	
	public void PlayWonAxisBowl()
	{		
		audio.Stop();
		// Always plays the first clip of this pool, with no random choice.
		PlayClip(audioPool.wonAxisBowl[0]);
	}
	
	public void PlayFgAttempt()
	{
		PlayClip(audioPool.fgAttempt[Random.Range(0, audioPool.fgAttempt.Length)]);
	}
	
	public void PlayFgSelection()
	{
		PlayClip(audioPool.fgSelection[Random.Range(0, audioPool.fgSelection.Length)]);
	}
	
	public void PlayFirstKickoff()
	{
		PlayClip(audioPool.firstKickoff[Random.Range(0, audioPool.firstKickoff.Length)]);
	}
	
	public void PlayFumble()
	{
		audio.Stop();
		PlayClip(audioPool.fumble[Random.Range(0, audioPool.fumble.Length)]);
	}
	
	
	public void PlayHandoff()
	{
		if (Random.Range(0,100) > 60)
			return;
		
		PlayClip(audioPool.handoff[Random.Range(0, audioPool.handoff.Length)]);
	}
	
	public void PlayIncomplete()
	{
		if (Random.Range(0,100) > 60)
			return;
		
		PlayClip(audioPool.incomplete[Random.Range(0, audioPool.incomplete.Length)]);
	}
	
	public void PlayInterception()
	{
		PlayClip(audioPool.interception[Random.Range(0, audioPool.interception.Length)]);
	}
	
	public void PlayKickoffSelection()
	{
		PlayClip(audioPool.kickoffSelection[Random.Range(0, audioPool.kickoffSelection.Length)]);
	}
	
	public void PlayLongPass()
	{
		if (Random.Range(0,100) > 80)
			return;
		
		PlayClip(audioPool.longPass[Random.Range(0, audioPool.longPass.Length)]);
	}
	
	public void PlayMadeFG()
	{
		PlayClip(audioPool.madeFG[Random.Range(0, audioPool.madeFG.Length)]);
	}
	
	public void PlayMissedFG()
	{
		PlayClip(audioPool.missedFG[Random.Range(0, audioPool.missedFG.Length)]);
	}
	
	public void PlayNormalTackle()
	{
		// Passes 43 times in 100, the lowest chance among the gated calls.
		if (Random.Range(0,100) > 42)
			return;
		
		PlayClip(audioPool.normalTackle[Random.Range(0, audioPool.normalTackle.Length)]);
	}
	
	public void PlayPassPlayStart()
	{
		if (Random.Range(0,100) > 50)
			return;
		
		PlayClip(audioPool.passPlayStart[Random.Range(0, audioPool.passPlayStart.Length)]);
	}
	
	public void PlayPlayOverAfterLongGain()
	{
		PlayClip(audioPool.playOverAfterLongGain[Random.Range(0, audioPool.playOverAfterLongGain.Length)]);
	}
	
	public void PlayPuntSelection()
	{
		PlayClip(audioPool.puntSelection[Random.Range(0, audioPool.puntSelection.Length)]);
	}
	
	public void PlayQbInPocket()
	{
		if (Random.Range(0,100) > 62)
			return;
		
		PlayClip(audioPool.qbInPocket[Random.Range(0, audioPool.qbInPocket.Length)]);
	}
	
	public void PlayQbSccrambling()
	{
		// Passes 72 times in 100.
		if (Random.Range(0,100) > 71)
			return;
		
		PlayClip(audioPool.qbSccrambling[Random.Range(0, audioPool.qbSccrambling.Length)]);
	}
	
	public void PlayRunningOOB()
	{
		if (Random.Range(0,100) > 60)
			return;
		
		PlayClip(audioPool.runningOOB[Random.Range(0, audioPool.runningOOB.Length)]);
	}
	
	public void PlayRunningWithBall()
	{
		if (Random.Range(0,100) > 50)
			return;
		
		PlayClip(audioPool.runningWithBall[Random.Range(0, audioPool.runningWithBall.Length)]);
	}
	
	public void PlaySacked()
	{
		PlayClip(audioPool.sacked[Random.Range(0, audioPool.sacked.Length)]);
	}
	
	public void PlaySafety()
	{
		PlayClip(audioPool.safety[Random.Range(0, audioPool.safety.Length)]);
	}
	
	public void PlayScreenPass()
	{
		if (Random.Range(0,100) > 62)
			return;
		
		PlayClip(audioPool.screenPass[Random.Range(0, audioPool.screenPass.Length)]);
	}
	
	public void PlayShortPass()
	{
		if (Random.Range(0,100) > 60)
			return;
		
		PlayClip(audioPool.shortPass[Random.Range(0, audioPool.shortPass.Length)]);
	}
	
	public void PlayTackleBroken()
	{
		// Passes 73 times in 100.
		if (Random.Range(0,100) > 72)
			return;
		
		PlayClip(audioPool.tackleBroken[Random.Range(0, audioPool.tackleBroken.Length)]);
	}
	
	public void PlayTackledForLoss()
	{
		if (Random.Range(0,100) > 80)
			return;
		
		PlayClip(audioPool.tackledForLoss[Random.Range(0, audioPool.tackledForLoss.Length)]);
	}
	
	public void PlayThrowingTheBall()
	{
		if (Random.Range(0,100) > 50)
			return;
		
		PlayClip(audioPool.throwingTheBall[Random.Range(0, audioPool.throwingTheBall.Length)]);
	}
	
	public void PlayTouchdown()
	{
		// Stops current audio first, as the deflected pass, bowl win and fumble calls do, so a
		// playing clip cannot block this one.
		audio.Stop();
		PlayClip(audioPool.touchdown[Random.Range(0, audioPool.touchdown.Length)]);
	}
	
}
