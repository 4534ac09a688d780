using UnityEngine;

public class SollaNexScript : MonoBehaviour {
	
	public float GetXSlope(float rotation)
	{
		// Rotation is in degrees; dividing by Mathf.Rad2Deg converts it to radians. Both slopes are
		// negated.
		return Mathf.Cos(rotation/Mathf.Rad2Deg) * -1f;
	}
	
	public float GetZSlope(float rotation)
	{
		return Mathf.Sin(rotation/Mathf.Rad2Deg) * -1f;
	}
	
	public void FaceDirection(GameObject objectTurning, Vector3 turnTowards)
	{
		Vector3 towardPos = new Vector3(turnTowards.x, 0, turnTowards.z);
		
		Vector3 lookDir = towardPos - objectTurning.transform.position;
		
		// LookRotation cannot use a zero vector, so turning is skipped when the target sits at the
		// object's position.
		if (lookDir != Vector3.zero){
			Quaternion turnRot = Quaternion.LookRotation(lookDir, Vector3.up);
			objectTurning.rigidbody.MoveRotation(turnRot);
		}
	}
}
