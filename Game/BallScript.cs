using UnityEngine;

/// <summary>
/// The football. snapBall gives it to the offence's slot 5. throwBall, kickBall and tossBall start
/// a flight that FixedUpdate carries on from the ball's own velocity, and a player the ball touches
/// takes it through GameSetup.setBallHolder.
/// </summary>
public class BallScript : MonoBehaviour {
	
	public Transform trans;
	public Rigidbody rigidbd;
	public SphereCollider ballCollider;
	
	// Ground speed of the last flight and its heading in degrees (0 is downfield, 90 toward +x).
	public float passVelocity, ballRotation;
	// True while a hand-off toss is in the air.
	public bool toss;
	
	private const float gravity = 9.81f;
	private bool inFlight;
	private GameSetup mainScript;
	
	void Start () {
		mainScript = GameSetup.self;
	}
	
	public void snapBall () {
		inFlight = false;
		mainScript.setBallHolder(5, mainScript.userOnOffense);
	}
	
	/// <summary>
	/// speed is the distance to the target. A bullet pass gets there sooner and flatter than a lob.
	/// The ball comes down at chest height over the target.
	/// </summary>
	public void throwBall (Vector3 dest, float speed, bool bullet) {
		float time;
		if (bullet) { time = 0.3f + speed / 22f; }
		else { time = 0.6f + speed / 14f; }
		Launch(new Vector3(dest.x, 1.2f, dest.z), time);
	}
	
	/// <summary>
	/// The kick lands on dest. Longer kicks hang longer: 25 units stay up about 3 seconds.
	/// </summary>
	public void kickBall (Vector3 dest) {
		float dist = Vector3.Distance(new Vector3(trans.position.x, 0, trans.position.z), new Vector3(dest.x, 0, dest.z));
		PlayBallSound(2);
		Launch(new Vector3(dest.x, 0, dest.z), 1f + dist / 12f);
	}
	
	/// <summary>
	/// A short pitch to the hand-off target, led half a unit ahead of it.
	/// </summary>
	public void tossBall (GameObject target) {
		toss = true;
		Vector3 dest = target.transform.position + target.transform.forward * 0.5f;
		Launch(new Vector3(dest.x, 0.9f, dest.z), 0.35f);
	}
	
	private void Launch (Vector3 dest, float time) {
		trans.parent = null;
		rigidbd.useGravity = true;
		rigidbd.detectCollisions = true;
		
		Vector3 flat = new Vector3(dest.x - trans.position.x, 0, dest.z - trans.position.z);
		// The upward speed that brings the ball to dest's height after time seconds of gravity.
		float up = (dest.y - trans.position.y + 0.5f * gravity * time * time) / time;
		rigidbd.velocity = flat / time + Vector3.up * up;
		rigidbd.angularVelocity = Vector3.zero;
		
		passVelocity = flat.magnitude / time;
		if (flat != Vector3.zero) {
			ballRotation = Quaternion.LookRotation(flat).eulerAngles.y;
		}
		inFlight = true;
	}
	
	void FixedUpdate () {
		// A held ball rides in the carrier's hand.
		if (!inFlight || trans.parent != null) {
			return;
		}
		
		float dt = Time.fixedDeltaTime;
		Vector3 v = rigidbd.velocity;
		if (rigidbd.useGravity) {
			v += Vector3.down * (gravity * dt);
		}
		Vector3 pos = trans.position + v * dt;
		
		// On the ground the ball bounces low and slows until it lies still.
		if (pos.y <= 0f && v.y < 0f) {
			pos.y = 0f;
			v = new Vector3(v.x * 0.6f, -v.y * 0.3f, v.z * 0.6f);
			if (v.magnitude < 0.3f) {
				v = Vector3.zero;
				inFlight = false;
			}
		}
		
		trans.position = pos;
		if (v != Vector3.zero) {
			trans.rotation = Quaternion.LookRotation(v);
		}
		rigidbd.velocity = v;
	}
	
	/// <summary>
	/// The catch. Pairs set to ignore each other in GameSetup and PlayerAI never get here, and a
	/// held ball has its collisions off, so only a loose or flying ball is taken.
	/// </summary>
	void OnCollisionEnter (Collision collisionInfo) {
		PlayerAI player = collisionInfo.gameObject.GetComponent<PlayerAI>();
		
		if (player != null && mainScript.ballHolder == null && mainScript.playActive) {
			mainScript.setBallHolder(collisionInfo.gameObject, player.onUserTeam);
			
			if (mainScript.ballHolder != null) {
				PlayBallSound(1);
			}
		}
	}
	
	/// <summary>
	/// 0 the ball hitting the ground, 1 a catch, 2 a kick, from the AudioPool's ballSounds.
	/// </summary>
	public void PlayBallSound (int i) {
		if (mainScript.soundOn) {
			audio.clip = mainScript.audioPool.ballSounds[i];
			audio.Play();
		}
	}
}
