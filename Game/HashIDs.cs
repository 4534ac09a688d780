/*
 * Converts the Animator parameter and state names to the integer hashes Animator compares, once in
 * Awake, and keeps them in public fields so callers can pass ints instead of strings.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour {
	// Animator parameters
	public int speedFloat;
	public int stanceInt;
	public int catchTypeInt;
	public int hasBallBool;
	public int handBallBool;
	public int throwBallBool;
	public int isBlockingBool;
	// Animator states
	public int idleState;
	public int locomotionState;
	public int tackleState;
	public int qbThrowEndState;
	public int kickBallEnd;

	void Awake () {
		speedFloat = Animator.StringToHash("Speed");
		stanceInt = Animator.StringToHash("Stance");
		catchTypeInt = Animator.StringToHash("CatchType");
		hasBallBool = Animator.StringToHash("HasBall");
		handBallBool = Animator.StringToHash("HandBall");
		throwBallBool = Animator.StringToHash("ThrowBall");
		isBlockingBool = Animator.StringToHash("IsBlocking");
		// State hashes include the layer name, so they match a state's full path on the base
		// layer; renaming the layer or a state breaks the match.
		idleState = Animator.StringToHash("Base Layer.Idle");
		locomotionState = Animator.StringToHash("Base Layer.Locomotion");
		tackleState = Animator.StringToHash("Base Layer.Tackle");
		qbThrowEndState = Animator.StringToHash("Base Layer.QBThrowEnd");
		kickBallEnd = Animator.StringToHash("Base Layer.KickBallEnd");
	}
}
