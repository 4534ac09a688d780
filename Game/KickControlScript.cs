/*
 * Runs a two-stage kick meter driven by kickState. At 1 the power bar moves between y -234 and
 * -110 at 250 units per second; at 2 the aim bar swings between z 317 and 43 degrees at aimSpeed;
 * at 0 neither bar moves. dir reverses at each end, and getKickPower and getKickAngle read the
 * bars' current positions.
 */
using UnityEngine;

public class KickControlScript : MonoBehaviour {
	public GameObject kickBG;
	public GameObject powerBar;
	public GameObject aimBar;

	private int kickState = 0;
	private int dir = 0;
	private float aimSpeed;

	// Use this for initialization
	void Start () {
		aimSpeed = 1f;
		deactivate();
	}
	
	// Update is called once per frame
	void Update () {
		if (kickState == 1)
		{
			if (dir == 1)
			{
				float nYpos = powerBar.transform.localPosition.y + (250f*Time.deltaTime);
				powerBar.transform.localPosition = new Vector3(78, nYpos, 0);
				if (nYpos >= -110)
				{
					dir = 2;
					powerBar.transform.localPosition = new Vector3(78, -110, 0);	
				}
			}
			else
			{
				float nYpos = powerBar.transform.localPosition.y - (250f*Time.deltaTime);
				powerBar.transform.localPosition = new Vector3(78, nYpos, 0);
				if (nYpos <= -234)
				{
					dir = 1;
					powerBar.transform.localPosition = new Vector3(78, -234, 0);	
				}
			}
		}
		else if (kickState == 2)
		{
			if (dir == 1)
			{
				float nZRot = aimBar.transform.eulerAngles.z - (aimSpeed*Time.deltaTime);
				aimBar.transform.eulerAngles = new Vector3(0,0,nZRot);
				// Euler z is reported in 0 to 360, so the -43 limit appears as 317; the test above
				// 300 keeps angles near 0 from matching.
				if ((nZRot <= 317) && (nZRot > 300))
				{
					dir = 2;
					aimBar.transform.eulerAngles = new Vector3(0,0,317);	
				}
			}
			else
			{
				float nZRot = aimBar.transform.eulerAngles.z + (aimSpeed*Time.deltaTime);
				aimBar.transform.eulerAngles = new Vector3(0,0,nZRot);
				if ((nZRot >= 43f) && (nZRot < 50))
				{
					dir = 1;
					aimBar.transform.eulerAngles = new Vector3(0,0,43);	
				}
			}
		}
	}
	public void setOnsideKickAngle()
	{
		aimBar.transform.eulerAngles = new Vector3(0,0,-43);	
	}
	public void setNormalKickAngle()
	{
		aimBar.transform.eulerAngles = Vector3.zero;	
	}
	public void setAimSpeed(int s)
	{
		// Higher s slows the aim: s 100 gives 40 degrees per second, while s 0 gives 40 + 650 =
		// 690.
		float temp = 100-s;
		temp *= 6.5f;
		aimSpeed = 40f+temp;
	}
	public void setKickState(int s)
	{
		kickState = s;
		dir = 1;
		if (kickState == 2)
			NGUITools.SetActive(aimBar, true);
	}
	public int getKickState(){return kickState;}
	public float getKickPower()
	{
		// At the top of travel (y -110) this returns 100; at the bottom (y -234) it returns (124 -
		// 124) / 1.24 = 0.
		float belowTop = Mathf.Abs(powerBar.transform.localPosition.y)-110;
		return (124f-belowTop)/1.24f;
	}
	public float getKickAngle()
	{
		float zAngle = aimBar.transform.eulerAngles.z;
		float angle = zAngle*-1f;
		// Angles above 50 are wrapped negatives and read as 360 - z, so z 330 returns 30 while z
		// 20 returns -20.
		if (zAngle > 50)
			angle = 360-zAngle;
		return angle;
	}
	public void activate()
	{
		setKickState(1);
		powerBar.transform.localPosition = new Vector3(78, -234, 0);
		NGUITools.SetActive(kickBG, true);
		dir = 1;
	}
	public void deactivate()
	{
		setKickState(0);
		NGUITools.SetActive(kickBG, false);
	}
}
