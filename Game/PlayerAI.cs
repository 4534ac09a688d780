/*
 * Runs one football player's behaviour on offense, defense, as ball carrier and after a turnover,
 * steering the body by choosing a target point and an on/off movement value that
 * MovementManagement turns into rotation and animator speed. init fills ratings and body scale,
 * SetReferences links the shared GameSetup, and setPlayInfo, then setupOffPlay or setupDefPlay,
 * prepare a play from a short[] path. After that one of runOffense, runOffenseBH or runDefense is
 * driven per tick, reading and writing shared play state on mainScript such as ballHolder,
 * ballState, turnover and the stat arrays. Blocks start in OnCollisionEnter and tie two players
 * together through their inBlockWith fields. Tackles start in checkForBeginTackle and resolve in
 * checkForApplyTackle inside a window kept by tackleTimer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Several public fields and the private tackleTimer are written by other PlayerAI instances, not
/// only by this one: blocks set isBlocking on both players, receivers set stunDur on their
/// defender, and a tackler can reset the ball holder's tackleTimer.
/// </summary>
public class PlayerAI : MonoBehaviour {
	
	public Animator anim;
	
	private GameSetup mainScript;
	private AudioPool audioPool;
	private BallScript ballScript;
	/// <summary>
	/// Whatever is assigned here is replaced by mainScript.axisScript when SetReferences runs.
	/// </summary>
	public SollaNexScript axisScript;
	private HashIDs hash;
	
	/// <summary>
	/// Of these ratings, init clamps only tackle breaking, fumbling, catching, blocking, throwing
	/// accuracy, both kicking ratings and block breaking to 60..99; the others are stored as given,
	/// and throwingPower is never set in init.
	/// </summary>
	public int tackleBreaking;
	public int fumbling;
	public int catching;
	public int blocking;
	public int throwingAccuracy;
	public int throwingPower;
	public int kickingPower;
	public int kickingAccuracy;
	public int blockBreaking;
	public int tackling;
	public int fitness;
	public int awareness;
	public int agility;
	public int coverage;
	public int hitPower;
	public int number;
	private int height;
	private int weight;
	/// <summary>
	/// Animator playback rate before speedMod and the difficulty adjustment are added; init derives
	/// it from the speed rating.
	/// </summary>
	private float speed = 1.0f;
	public string playerName;
	public string position;
	
	/// <summary>
	/// Used as the Lerp factor per second in setRotation; 100 times deltaTime reaches 1 at any
	/// frame longer than 0.01 s, and Quaternion.Lerp clamps its factor, so non-carriers turn almost
	/// at once, while the ball holder turns gradually with 16 or 10.
	/// </summary>
	private float turnSmoothing = 100;
	private float speedDampTime = 0.1f;
	/// <summary>
	/// Tackles begin at 1.2 units in checkForBeginTackle but only land inside this smaller distance
	/// in checkForApplyTackle.
	/// </summary>
	private float distToAllowTackle = 0.7f;
	
	//Navigation Variables
	private float v = 0;
	/// <summary>
	/// Index into path on offense; waypoints are stored as (x, z, speed) triples from index 1, so
	/// this steps by 3.
	/// </summary>
	private int pathIndex = 0;
	/// <summary>
	/// Added to speed in MovementManagement; path waypoints set it to their third value times 0.1,
	/// for example 4 gives +0.4.
	/// </summary>
	private float speedMod;
	public bool reachedGoal = false;
	/// <summary>
	/// Index into the per-player stat arrays on mainScript (sacks, tackles and their P2 versions);
	/// its parity also staggers kickoff coverage depth.
	/// </summary>
	public int statsIndex = 0;
	/// <summary>
	/// Set by gotoCatchPos and cleared by setupOffPlay; while true, runOffense runs its catch
	/// checks instead of route or block logic.
	/// </summary>
	private bool forceMove = false;
	private bool foundHole = false;
	/// <summary>
	/// Offensive layout is blockType at index 0 then waypoint triples; defensive layout is defType
	/// at index 0 then parameters that depend on the type, read in setupDefPlay and, for kickoffs,
	/// in runDefense.
	/// </summary>
	private short[] path;
	/// <summary>
	/// Point the player steers toward; setRotation ignores its y value.
	/// </summary>
	public Vector3 target;
	
	/// <summary>
	/// Set when a catch or tackle animation begins; while set, MovementManagement stops turning the
	/// player and checkForBeginTackle will not start another tackle.
	/// </summary>
	public bool caughtAnim = false;
	/// <summary>
	/// Widening of the catch distance and height windows, scaled from the ball's passVelocity in
	/// CheckForInt and gotoCatchPos.
	/// </summary>
	private float distAdj;
	private float heightAdj;
	
	public bool onUserTeam = false;
	public bool isTackled = false;
	public bool lookForBlockers;
	public bool isBlocking;
	/// <summary>
	/// Countdown shared by both players of a block, lowered by 4 per runOffense call; the block
	/// ends at zero or below.
	/// </summary>
	public int blockDuration;
	public int tackleType = 0;
	public GameObject inBlockWith;
	public PlayerAI inBlockWithScript;
	/// <summary>
	/// Once true, runDefense sends this defender after the ball holder; set by detectHandoff, by
	/// reactionTimer running out or by a blitzer reaching its spot.
	/// </summary>
	private bool killBH;
	public Transform circle;
	public bool onOffense;
	public int sprint;
	/// <summary>
	/// While zero or more, runDefense holds the player still and lowers it by 4, so a value of 7
	/// freezes two calls (7, 3, then -1).
	/// </summary>
	public int stunDur = 0;
	public Transform coverageOn;
	/// <summary>
	/// Defender assigned to cover this receiver, written by setupDefPlay and stunned by runOffense
	/// when the receiver reaches a new waypoint beyond the line.
	/// </summary>
	public PlayerAI coveringPlayerScript;
	public int blockType;
	/// <summary>
	/// 30 means no tackle in progress; checkForBeginTackle sets 0 and each run call adds 2, so a
	/// tackle window lasts 15 calls. OnCollisionEnter only starts blocks against players whose
	/// timer is at 30.
	/// </summary>
	private int tackleTimer = 0;
	/// <summary>
	/// Delay before a defender reacts to a handoff, set by detectHandoff and lowered by 4 per
	/// runDefense call; killBH is set on the call where it first reaches zero or below.
	/// </summary>
	private int reactionTimer = 0;
	/// <summary>
	/// 1 or -1, multiplied into path x offsets to mirror plays left to right.
	/// </summary>
	public int flipVal;
	/// <summary>
	/// Fixed animator speed a QB gets on run plays; savedSpeed keeps the rating-based speed so
	/// setupOffPlay can restore it.
	/// </summary>
	private float runPlaySpeed;
	private float savedSpeed;
	/// <summary>
	/// Captured at the start of a tackle so checkForApplyTackle can pick the ball holder's tackle
	/// type from the geometry of the first contact.
	/// </summary>
	private float savedDot;
	private float savedTackleAng;
	private float savedBHAng;
	
	public int normSpeed;
	public AudioClip[] playerSounds;
	
	public Transform trans;
	public Transform pivotTrans;
	public CapsuleCollider capCollider;
	public Transform rightHandFinger;
	public Transform leftHandFinger;
	public Transform rightHand;
	public Renderer faceRend;
	public Renderer neckRend;
	public Renderer bodyRend;
	public Rigidbody rigidbd;
	public UniformManager uniManager;
	
	public Transform playerTrans;
	/// <summary>
	/// Zone corners and the spot a zone defender drifts back to, built in world space by
	/// setupDefPlay relative to the ball spot.
	/// </summary>
	private UnityEngine.Vector3 homePos;
	private UnityEngine.Vector3 topLeft;
	private UnityEngine.Vector3 topRight;
	private UnityEngine.Vector3 botLeft;
	private UnityEngine.Vector3 botRight;
	//coverage type player is momitoring
	
	//0 = man Offense
	//1 = man Defense
	//2 = zone
	//3 = blitz
	//4 = kickoff
	
	private int coverageTarget;
	/// <summary>
	/// Read from path[0] in setupDefPlay; findBlockTarget also reads it on opponents to prefer
	/// blitzers.
	/// </summary>
	public int defType;
	
	/// <summary>
	/// Copies ratings, scales the model by height and weight, and resets per-play animation and
	/// navigation state; it does not touch mainScript, so it can run before SetReferences.
	/// </summary>
	public void init (	float spd,
				int tlkbrk,
				int fum,
				int ctch,
				int blk,
				int thracc,
				int kckpwr,
				int kckacc,
				int blkbrk,
				int tkl,
				int thrpwr,
				int fit,
				int awar,
				int agil,
				int cover,
				int hitpwr,
				int num,
				string nam,
				string pos,
				int hei,
				int wei) {
		
		//team arrow off
		circle.renderer.enabled = false;
		
		// Resets mirroring to the unflipped side until a play setup supplies a flip value.
		flipVal = 1;
		// speed is spd times 0.0125, so a rating of 80 gives exactly 1.0 animator speed and 96
		// gives 1.2; normSpeed keeps the rating rounded up.
		normSpeed = Mathf.CeilToInt (spd);
		speed = (spd * .01f) + (spd * .0025f);
		savedSpeed = speed;
		runPlaySpeed = .875f;
		tackleBreaking = Mathf.Clamp (tlkbrk, 60, 99);
		fumbling = Mathf.Clamp (fum, 60, 99);
		catching = Mathf.Clamp (ctch, 60, 99);
		blocking = Mathf.Clamp (blk, 60, 99);
		throwingAccuracy = Mathf.Clamp (thracc, 60, 99);
		kickingPower = Mathf.Clamp (kckpwr, 60, 99);
		kickingAccuracy = Mathf.Clamp (kckacc, 60, 99);
		blockBreaking = Mathf.Clamp (blkbrk, 60, 99);
		// Tackling and the ratings below are stored without clamping, unlike those above.
		tackling = tkl;
		height = hei;
		weight = wei;
		fitness = fit;
		awareness = awar;
		agility = agil;
		coverage = cover;
		hitPower = hitpwr;
		
		number = num;
		playerName = nam;
		position = pos;
		
		tackleType = 0;
		caughtAnim = false;
		
		v = 0;
		pathIndex = 0;
		
		// Weight 170..330 and height 66..82 map linearly to 0..0.2 on top of a 0.9 base; weight
		// 250 and height 74 each give 0.1, so scale 1.0. Values outside these ranges push the
		// scale beyond 0.9..1.1, since nothing clamps them.
		float weightFact = (float)(weight - 170)/(330 - 170) * 0.2f;
		float heightFact = (float)(height - 66)/(82 - 66) * 0.2f;
		playerTrans.localScale = new UnityEngine.Vector3(0.9f + weightFact, 0.9f + heightFact, 0.9f + weightFact);
	}
	
	/// <summary>
	/// Must run before any per-tick method, since hash, audioPool, ballScript and mainScript are
	/// used without null checks.
	/// </summary>
	public void SetReferences(GameSetup g) {
		mainScript = g;
		hash = mainScript.hash;
		audioPool = mainScript.GetAudioPool();
		ballScript = mainScript.ballScript;
		axisScript = mainScript.axisScript;
	}
	
	/// <summary>
	/// Plays nothing unless sound is on and a play is live. Index 0 is the first tackle clip, 1 a
	/// random later tackle clip and 2 a random block clip; any other index has no case, so the clip
	/// already on the AudioSource is replayed.
	/// </summary>
	public void PlaySound(int i) {
		if(mainScript.soundOn && mainScript.playActive) {
			switch(i) {
				case 0:
					audio.clip = audioPool.tackle[0];
					break;
				case 1:
					// Random.Range with ints excludes the upper bound, so any clip after the first
					// may be chosen; tackle needs at least two clips.
					audio.clip = audioPool.tackle[Random.Range(1, audioPool.tackle.Length)];
					break;
				case 2:
					audio.clip = audioPool.block[Random.Range(0, audioPool.block.Length)];// makes sounds for blocks
					break;
			}
			audio.Play();
		}
	}
	
	/// <summary>
	/// Turns an on/off velocity into animation: above zero the speed parameter eases toward 5.5 and
	/// the player turns toward target; otherwise speed is cut to zero at once. Animator playback
	/// speed then sets how fast the player actually moves.
	/// </summary>
	private void MovementManagement(float velocity) {

		// Turning is skipped while reachedGoal, catching, tackled or blocking, so these states
		// keep the facing set elsewhere, often by axisScript.FaceDirection.
		if(velocity > 0) {
			if(!reachedGoal && !caughtAnim && !isTackled && !isBlocking) {
				setRotation();
			}

			anim.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime);
		} else {
			anim.SetFloat(hash.speedFloat, 0);
		}

		// Difficulty tilt on playback speed. At difficulty 7 a computer defender facing the user's
		// offense gets (13-7)/13*0.1 ≈ 0.046 plus 0.01 per samePlayCounter; a user defender facing
		// the computer gets (7-1)/13*0.1 ≈ 0.046; user offensive players lose 0.01 per
		// samePlayCounter.
		float catchAdj = 0;
		if(!onUserTeam && mainScript.userOnOffense && !mainScript.turnover) {
			catchAdj = ((13 - mainScript.difficulty)/13.0f) * 0.1f;
			catchAdj += 0.01f*mainScript.samePlayCounter;
		} else if(onUserTeam && !mainScript.userOnOffense && !mainScript.turnover) {
			catchAdj = ((mainScript.difficulty - 1)/13.0f) * 0.1f;
		} else if(onUserTeam && mainScript.userOnOffense) {
			catchAdj -= 0.01f*mainScript.samePlayCounter;
		}

		// While a punt is in the air with no holder, every player runs at a fixed 1.3 regardless
		// of ratings.
		if( mainScript.playType == PlayType.Punt && mainScript.ballHolder == null && mainScript.ballThrown ) {
			anim.speed = 1.3f;
		} else {
			anim.speed = speed + speedMod + catchAdj;
		}
		
	}
	
	/// <summary>
	/// Rotates the rigidbody toward target in the horizontal plane through MoveRotation, leaving a
	/// zero direction alone because LookRotation needs a non-zero vector.
	/// </summary>
	private void setRotation () {
		Vector3 flatTarget = new Vector3(target.x, 0, target.z);
		Vector3 targetDir = flatTarget - trans.position;
		if(targetDir != UnityEngine.Vector3.zero) {
			Quaternion targetRotation = Quaternion.LookRotation(targetDir, UnityEngine.Vector3.up);
			float smooth = turnSmoothing;
			
			// The ball holder turns more slowly, 16 per second while behind the ball spot and 10
			// beyond it, so runners curve instead of snapping.
			if(mainScript.ballHolder == gameObject) {
				if(trans.position.z < mainScript.ballOn - .1f) {
					smooth = 16;
				} else {
					smooth = 10;
				}
			}
			
			Quaternion newRotation = Quaternion.Lerp(rigidbd.rotation, targetRotation, smooth * Time.deltaTime);
	 		rigidbd.MoveRotation (newRotation);
		}	
	}
	
	/// <summary>
	/// Handles player-to-player contact: nudges the other body, then starts a block when every
	/// condition below holds. Contacts with anything without PlayerAI are ignored.
	/// </summary>
	void OnCollisionEnter (UnityEngine.Collision collisionInfo) {

		GameObject otherB = collisionInfo.gameObject;
		PlayerAI otherPlayer = otherB.GetComponent<PlayerAI>();
		
		if(otherPlayer == null) {
			return;
		}
		
		//make players jitter when they collide DO NOT REMOVE
		otherPlayer.rigidbd.AddForce(UnityEngine.Vector3.forward);
		otherPlayer.rigidbd.AddForce(UnityEngine.Vector3.right);
		
		// No block starts when the other player is mid-tackle animation or the play is already
		// over.
		if(otherPlayer.getAnimator().GetCurrentAnimatorStateInfo(0).nameHash == hash.tackleState || mainScript.playOver) {
			return;
		}
		// A block needs: ballState other than 6 (the state a fumble sets), this player with a
		// non-zero blockType, the other not in a tackle window, opposite teams, this player not
		// the ball holder, neither already blocking, not the current partner, and neither player
		// wearing the ball holder's number.
		if(mainScript.ballState != 6 && blockType != 0 && otherPlayer.tackleTimer == 30 && onUserTeam != otherPlayer.onUserTeam && mainScript.ballHolder != gameObject && !isBlocking && !otherPlayer.isBlocking && otherB != inBlockWith && mainScript.ballHolderScript.number != number && mainScript.ballHolderScript.number != otherPlayer.number) {

			// Both sides are marked and linked to each other so either can later release the pair;
			// reachedGoal keeps this player from being steered while locked.
			PlaySound(2);
			lookForBlockers = true;
			isBlocking = true;
			reachedGoal = true;
			otherPlayer.isBlocking = true;
			inBlockWith = otherB;
			inBlockWithScript = otherPlayer;
			inBlockWithScript.inBlockWithScript = this;
			otherPlayer.inBlockWith = gameObject;
			otherPlayer.getAnimator().SetBool(hash.isBlockingBool, true);
			anim.SetBool(hash.isBlockingBool, true);
			
			// Duration is computed once from this blocker's side and copied to the partner so both
			// count down the same value.
			blockDuration = getBlockDuration(otherPlayer);
			otherPlayer.blockDuration = blockDuration;

		}
	}
	
	/// <summary>
	/// Per-tick defender logic. The tackle timer and reaction delay advance first; then the first
	/// matching case in the chain below chooses target, blocking overrides it, distance sets
	/// movement and a stun can freeze it. The local v hides the field of the same name.
	/// </summary>
	public void runDefense () {
		float v = 0;
		// Ends the tackle window after 15 calls and clears the catch/tackle flag so the defender
		// can move and turn again.
		if (tackleTimer < 30) {
			tackleTimer += 2;
			if (tackleTimer >= 30) {
				setTackleType (0);
				caughtAnim = false;
			}
		}
		//move player
		
		if(reactionTimer > 0) {
			// Example: a value of 15 runs 15, 11, 7, 3, -1, setting killBH on the fourth call.
			reactionTimer -= 4;
			if(reactionTimer <= 0) {
				killBH = true;
			}
		}
		
		// After a turnover the defense carries and blocks the other way, toward low z. The carrier
		// turns 80 degrees off the line to the nearest threat, mirrored from runOffenseBH, and
		// runs toward z -2 when no threat is found.
		if(mainScript.turnover) {
			//blitz after ball
			if(mainScript.ballHolder == gameObject) {
				caughtAnim = false;
				Vector3 tarPos = findPotTacklers();//target location
				if(tarPos != UnityEngine.Vector3.zero) {
					//if there are any pot tackers around...
					Vector3 targetDir = tarPos - trans.position;
					if(targetDir != UnityEngine.Vector3.zero) {
						pivotTrans.rotation = Quaternion.LookRotation(targetDir, UnityEngine.Vector3.up);
						if(trans.position.x > tarPos.x) {
							pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, -80, 0);
						} else {
							pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, 80, 0);
						}
						// A point one unit along the rotated pivot direction, so the carrier keeps
						// re-aiming each call.
						target = new Vector3(trans.position.x + pivotTrans.forward.x, 0, trans.position.z + pivotTrans.forward.z);
					} else {
						target = new Vector3(trans.position.x, 0, -2);
					}
				} else {
					target = new Vector3(trans.position.x, 0, -2);
				}
			} else {
				// Non-carriers block the nearest valid opponent; with none, they trail 9 units on
				// the low-z side of the carrier, or go to the ball if nobody holds it.
				target = findBlockTarget();//target block
				
				if(target == UnityEngine.Vector3.zero) {
					if(mainScript.ballHolder != null) {
						target = mainScript.ballHolderScript.trans.position - new UnityEngine.Vector3(0, 0, 9);
					} else {
						target = mainScript.ballScript.trans.position;
					}
				}
			}
		} else {
			// Order matters: loose-ball and kick cases come first, and checkForBeginTackle and
			// checkForApplyTackle run as conditions, so when one acts and returns true the later
			// pursuit and coverage cases are skipped for this call.
			if (defType != 4 && mainScript.playType != PlayType.Kickoff && (mainScript.ballState == 6 || (mainScript.playType == PlayType.Punt && mainScript.ballThrown))) {
				//pursue ball fumble or punt
				target = mainScript.ballScript.trans.position;
			} else if (mainScript.ballState == 6 && ((defType == 4 && mainScript.playType == PlayType.Kickoff) || mainScript.onsideKick)) {
				// Kickoff defenders (defType 4) and onside kicks chase the ball only once it is in
				// state 6.
				target = mainScript.ballScript.trans.position;
			} else if (checkForBeginTackle()) {
			} else if (checkForApplyTackle()) {
			} else if (killBH && mainScript.ballHolder != null && !isBlocking) {
				// Leads the carrier instead of chasing him. With the carrier 10 units away and
				// facing away from this defender, the target is 4 units along his facing plus 5
				// units toward +z; otherwise 6 units along his facing. A standing carrier is
				// targeted directly.
				float bhDist = Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position);
				if(mainScript.ballHolderScript.rigidbd.velocity == UnityEngine.Vector3.zero) {
					target = mainScript.ballHolderScript.trans.position;
				} else {
					UnityEngine.Vector3 diffVec = trans.position - mainScript.ballHolderScript.trans.position;
					float dotProd = UnityEngine.Vector3.Dot(mainScript.ballHolderScript.trans.forward, diffVec);
					if(dotProd < 0) {
						//BH facing away from defender 
						target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * bhDist * 0.4f) + (UnityEngine.Vector3.forward * bhDist * 0.5f);
					} else {
						target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * bhDist * 0.6f);
					}
				}
				
				// Keeps the pursuit point inside x -12.7..12.7 and z -4.5..52.5.
				if(target.x > 12.7f) {
					target = new Vector3(12.7f, 0, target.z);	
				} else if(target.x < -12.7f) {
					target = new Vector3(-12.7f, 0, target.z);	
				} 
				
				if(target.z > 52.5f) {
					target = new Vector3(target.x, 0, 52.5f);
				} else if(target.z < -4.5f){
					target = new Vector3(target.x, 0, -4.5f);
				}
				
				// Once the carrier is tackled, other defenders stop where they are.
				if(mainScript.ballHolderScript.isTackled) {
					target = trans.position;
				}
			} else if((mainScript.ballState == 2 && mainScript.passDestination.z > mainScript.ballOn) || ( mainScript.ballState == 5 && (mainScript.playType == PlayType.Punt || mainScript.playType == PlayType.Kickoff))) {
				
				// Handles a pass thrown beyond the ball spot or a kick in state 5: defenders go to
				// the ball's destination.
				if(mainScript.playType == PlayType.Kickoff) {
					if(defType == 4 || mainScript.onsideKick) {
						//Onside kick or squib kick
						target = mainScript.passDestination;
					} else {
						// Kickoff coverage spreads out by path[1] across the landing spot and
						// stops 5 or 6 units short by statsIndex parity; a landing spot (2, 0, 40)
						// with path[1] = 3 and statsIndex 3 gives (5, 0, 34).
						float targetX = mainScript.passDestination.x + path[1];	
						float targetZ = mainScript.passDestination.z - 5 - (statsIndex%2);//Kickoff
						target = new Vector3(targetX, 0, targetZ);
					}
				} else {
					target = mainScript.passDestination;
				}
				
				//limit areas of field defenders are allowed to go
				if(mainScript.playType == PlayType.Punt || mainScript.playType == PlayType.Kickoff) {
					// At most one limit is applied per call, checked in this order: punt depth,
					// then left sideline, then right sideline.
					if(target.z > 43 && mainScript.playType == PlayType.Punt) {
						target = new Vector3(target.x, 0, 43);	
					} else if(target.x < -12.75f) {
						target = new Vector3(-12.75f, 0, target.z);
					} else if(target.x > 12.75f) {
						target = new Vector3(12.75f, 0, target.z);	
					}
				}
				
				// Within 0.2 units the defender is placed exactly on the spot and turned to watch
				// the ball.
				if(mainScript.ballState == 2 || mainScript.ballState == 5) {
					if(UnityEngine.Vector3.Distance(trans.position, target) < .2f) {
						trans.position = target;
						axisScript.FaceDirection(gameObject, mainScript.ballScript.trans.position);
					}
				}
				// Gives this defender a chance to start a catch animation near the pass
				// destination.
				CheckForInt();
			} else if(!mainScript.ballThrown) {
				// Man coverage: stop when within 0.4 of the receiver; while the receiver is behind
				// the ball spot, wait 3 units past it at his x and face him; once he crosses,
				// follow him directly.
				if(defType == 1) {
					//man-to-man recievers					
					if(UnityEngine.Vector3.Distance(trans.position, coverageOn.position) < .4f) {
						v = 0;
						target = trans.position;
					} else {
						UnityEngine.Vector3 posCovered = new Vector3(coverageOn.position.x, 0, mainScript.ballOn + 3);
						if(coverageOn.position.z < mainScript.ballOn) {
							if(UnityEngine.Vector3.Distance(trans.position, posCovered) < .1f) {
								v = 0;
								target = trans.position;
								axisScript.FaceDirection(gameObject, coverageOn.position);
							} else {
								v = 1;
								target = posCovered;
							}
						} else {
							target = coverageOn.position;
							v = 1;
						}
					}
					
				} else if (defType == 2) {
					//zone
					int recInZone = findRecInZone();
					// With no receiver in the zone the defender returns to homePos, snaps onto it
					// within 0.2 and faces the ball; otherwise the receiver becomes the target.
					if(recInZone == -1) {
						if(UnityEngine.Vector3.Distance(trans.position, homePos) < .2f) {
							trans.position = homePos;
							axisScript.FaceDirection(gameObject, mainScript.ballScript.trans.position);
							reachedGoal = true;
							v = 0;
						} else {
							target = homePos;
							reachedGoal = false;
							v = 1;
						}
					} else {
						// The index from findRecInZone refers to the opposing team's list, chosen
						// by onUserTeam as in that method.
						if(onUserTeam) {
							target = mainScript.curCompScriptRef[recInZone].trans.position;
						} else {
							target = mainScript.curUserScriptRef[recInZone].trans.position;
						}
					}
				} else if (defType == 3) {
					//blitz
					if(UnityEngine.Vector3.Distance(trans.position, target) < .1f) {
						// A blitzer first runs to the point set in setupDefPlay, then switches to
						// pursuing the ball holder.
						killBH = true;
						target = mainScript.ballScript.trans.position;
					}
				}
			}
		}
		
		// While blocked, the partner's position overrides any target chosen above.
		if(isBlocking) {
			target = inBlockWithScript.trans.position;
			axisScript.FaceDirection(gameObject, inBlockWithScript.trans.position);
		}
		
		// Arrival threshold is 0.2 units; reachedGoal also stops turning in MovementManagement.
		if(UnityEngine.Vector3.Distance(trans.position, target) < .2f) {
			v = 0;
			reachedGoal = true;
		} else {
			v = 1;
			reachedGoal = false;
		}
		
		//check for stun and edit speed
		if(stunDur >= 0) {
			// The field starts at 0, so this freezes the defender for one call before it turns
			// negative unless a receiver sets it again.
			stunDur -= 4;
			v = 0;
		}
		
		MovementManagement(v);
	}
	
    /// <summary>
    /// Starts a defensive catch animation when the defender is within 1.5 of the pass destination.
    /// With passVelocity 20, distAdj is 2 and heightAdj about 1.33, so from idle the ball must be
    /// within 6 units and below 2.83 for type 1 or below 3.83 for type 2; running uses 1.7 and 2.5
    /// base heights with types 5 and 6.
    /// </summary>
    public void CheckForInt(){
		if(!caughtAnim){ 
			float ballDistance = UnityEngine.Vector3.Distance(trans.position, mainScript.ballScript.trans.position);
			float dist = UnityEngine.Vector3.Distance(trans.position, mainScript.passDestination);
			
			distAdj = ballScript.passVelocity/10.0f;
			heightAdj = ballScript.passVelocity/15.0f;
			
			if(dist < 1.5f){
				if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.idleState){
					if(ballDistance < 4 + distAdj){
						if(mainScript.ballScript.trans.position.y < 1.5f + heightAdj){
							setCatchType(1);
						} else {
							if(ballDistance < 4 + distAdj){
								if(mainScript.ballScript.trans.position.y < 2.5f + heightAdj){
									setCatchType(2);
								}
							}
						}
					}
				} else if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState){
					if(ballDistance < 4 + distAdj){
						if(mainScript.ballScript.trans.position.y < 1.7f + heightAdj){
							setCatchType(5);
						} else {
							if(ballDistance < 4 + distAdj){
								if(mainScript.ballScript.trans.position.y < 2.5f + heightAdj){
									setCatchType(6);
								}
							}
						}
					}
				}
			}
		} else {
			// After a catch animation started, the catch parameter is cleared once ballState
			// reaches 4 and the defender stops steering.
			if(anim.GetInteger(hash.catchTypeInt) != 0 && mainScript.ballState == 4){
				anim.SetInteger(hash.catchTypeInt, 0);
				reachedGoal = true;
			}
		}
	}
	
	/// <summary>
	/// Starts a tackle when this player is free and within 1.2 of a ball holder not yet tackled. It
	/// faces the holder, stops colliding with the ball, lunges if running, and records the contact
	/// geometry for checkForApplyTackle. Returns true only when a tackle starts.
	/// </summary>
	public bool checkForBeginTackle() {
		if(!isBlocking && !caughtAnim) {
			if(anim.GetCurrentAnimatorStateInfo(0).nameHash != hash.tackleState && mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled) {
				if(UnityEngine.Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < 1.2f) {
					caughtAnim = true;
					setTackleType(1);
					tackleTimer = 0;
					//"LockOn" New system
					axisScript.FaceDirection(gameObject, mainScript.ballHolderScript.trans.position);
					
					Physics.IgnoreCollision(collider, mainScript.ball.collider);
					
					// The lunge only applies when running; its velocity is 15 along the tackler's
					// facing plus the holder's facing at weight 15 when the dot product is below
					// zero and 8 otherwise.
					if((anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)) {
						UnityEngine.Vector3 colVector = trans.position - mainScript.ballHolderScript.trans.position;
						if(UnityEngine.Vector3.Dot(mainScript.ballHolderScript.trans.forward, colVector) < 0) {
							//BH facing tackler add BH vector
							rigidbd.velocity = (trans.forward * 15) + (mainScript.ballHolderScript.trans.forward * 15);
						} else {
							//Applies positive tack vector to tackler only
							rigidbd.velocity = (trans.forward * 15) + (mainScript.ballHolderScript.trans.forward * 8);
						}
					}
					
					UnityEngine.Vector3 toTackler = (trans.position - mainScript.ballHolderScript.trans.position);
					toTackler.Normalize();
					
					// With a unit vector this is the cosine between the holder's facing and the
					// direction to the tackler: -1 means the tackler is straight behind the
					// holder, +1 straight in front.
					savedDot = UnityEngine.Vector3.Dot(mainScript.ballHolderScript.trans.forward, toTackler);
					savedTackleAng = trans.rotation.eulerAngles.y;
					savedBHAng = mainScript.ballHolderScript.trans.rotation.eulerAngles.y;
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Resolves a started tackle while the window is open, the tackle animation is playing and the
	/// holder is within 0.7. The holder may break it by rating roll; otherwise the tackle type is
	/// chosen, a fumble is rolled, and the play ends in a tackle unless the ball comes loose.
	/// Returns true whenever a resolution was attempted, broken or not.
	/// </summary>
	public bool checkForApplyTackle() {
		if(tackleTimer < 30 && !isBlocking && mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled) {
			if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.tackleState && UnityEngine.Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < distToAllowTackle) {
				if(!breakTackle(mainScript.ballHolderScript.getTackleBreaking(), getTackling())) {
					caughtAnim = true;
					mainScript.ballHolderScript.isTackled = true;
					// Below -0.9 (within about 26 degrees behind the holder) is type 4; above 0.9
					// (head-on) is type 5 with the big-hit effects; anything else is a side
					// tackle.
					if(savedDot < -0.9f) {
						PlaySound(1);
						mainScript.ballHolderScript.setTackleType(4);
					} else if(savedDot > 0.9f) {
						mainScript.announcerScript.PlayBigHit();
						mainScript.shakeCamera();
						PlaySound(0);
						mainScript.ballHolderScript.setTackleType(5);
					} else {
						PlaySound(1);
						// Side tackles compare the tackler's yaw with a window from 10 to 180
						// degrees past the holder's yaw; with the holder at 90, a tackler yaw of
						// 180 falls in (100, 270] and gives type 2, while 30 gives type 3.
						float windowStart = savedBHAng + 10;
						if(windowStart > 360) {
							windowStart -= 360;
						}
						
						float windowEnd = savedBHAng + 180;
						if(windowEnd > 360) {
							windowEnd -= 360;
						}
						
						if(savedTackleAng > windowStart && savedTackleAng <= windowEnd) {
							mainScript.ballHolderScript.setTackleType(2);
						} else {
							mainScript.ballHolderScript.setTackleType(3);
						}
					}
					
					// Only the first fumble of a play shows the message, enlarges nothing but
					// shrinks the ball collider, triggers the announcer and resets user control
					// and the holder's marker.
					if(checkForFumble(mainScript.ballHolderScript.getFumbling())) {
						if(mainScript.fumbleOcc == false) {
							mainScript.ShowMessage("FUMBLE");
							
							mainScript.ballScript.ballCollider.radius = 0.2f;
							
							mainScript.fumbleOcc = true;
							mainScript.announcerScript.PlayFumble();
							
							if(mainScript.userOnOffense) {
								mainScript.setUserPlayer(-1);
							} else {
								mainScript.setUserPlayerP2(-1);
							}

							mainScript.ballHolderScript.circle.gameObject.renderer.enabled = false;
							mainScript.ballHolderScript.tackleTimer = 0;
						}
						
						mainScript.passCircle.SetActive(false);
						mainScript.announcerScript.PlayBigHit();
						mainScript.shakeCamera();
						
						mainScript.fumbleTimer = 0;
						
						// Drops the ball loose: motion cleared, moved up to 0.5 units at random on
						// the ground, put in state 6, unparented, collidable and kicked by a
						// random sideways force.
						mainScript.ballScript.rigidbd.velocity = UnityEngine.Vector3.zero;
						mainScript.ballScript.rigidbd.angularVelocity = UnityEngine.Vector3.zero;
						mainScript.ballScript.trans.eulerAngles = UnityEngine.Vector3.forward;
						mainScript.ballScript.trans.position = new UnityEngine.Vector3(mainScript.ballScript.trans.position.x + Random.Range(-0.5f, 0.5f), 0, mainScript.ballScript.trans.position.z + Random.Range(-0.5f, 0.5f));
						mainScript.ballState = 6;
						mainScript.ballAnim.SetInteger("BallState", 6);
						mainScript.ballScript.trans.parent = null;
						mainScript.ballScript.rigidbd.detectCollisions = true;
						mainScript.ballScript.rigidbd.AddForce(new UnityEngine.Vector3(Random.Range(-10f, 10f), 0, Random.Range(-10f, 10f)));
						mainScript.resetIgnoreCollision();
						// The player who lost the ball stops colliding with it, while
						// resetIgnoreCollision is called first to restore the others.
						Physics.IgnoreCollision(mainScript.ballHolderScript.capCollider, mainScript.ballScript.ballCollider, true);
						mainScript.ballHolderScript.getAnimator().SetBool(hash.hasBallBool, false);
						// The holder's animator is updated before the holder references are
						// cleared, since the script reference is needed for that call.
						mainScript.ballHolder = null;
						mainScript.ballHolderScript = null;
					} else {
						//Check for sack
						if(mainScript.playType == PlayType.Pass && !mainScript.ballThrown) {
							if(mainScript.ballHolderScript.trans.position.z < mainScript.ballOn) {
								if(onUserTeam) {
									if(mainScript.userIsHomeTeam && mainScript.soundOn) {
										mainScript.qbAudioScript.playCrowdCheer();
									}
									mainScript.uSacks++;
									if(mainScript.uSacks > 4) {
										AchievementManager.am.EarnAchievement(6);
									}
									mainScript.sacks[statsIndex]++;
									if(mainScript.userPlayer == gameObject) {
										mainScript.userSacks++;
										AchievementManager.am.EarnAchievement(1);
									}
								} else {
									if(!mainScript.userIsHomeTeam && mainScript.soundOn) {
										mainScript.qbAudioScript.playCrowdCheer();
									}
									mainScript.cSacks++;
									mainScript.sacksP2[statsIndex]++;
									if(mainScript.userPlayerP2 != null && mainScript.userPlayerP2 == gameObject) {
										mainScript.userSacksP2++;
									}
								}
								mainScript.announcerScript.PlaySacked();
							}
						}
						
						// Tackles made after a turnover are not credited.
						if(onUserTeam && !mainScript.turnover) {
							mainScript.tackles[statsIndex]++;
						} else if(!onUserTeam && !mainScript.turnover) {
							mainScript.tacklesP2[statsIndex]++;
						}
						mainScript.endPlay(PlayEndType.Tackle);
					}
				} else {
					//Play Tackle Broken Here
					mainScript.announcerScript.PlayTackleBroken();
					// A broken tackle sets the timer to 28; the next frame's +2 ends the tackle
					// and this defender cannot resolve again without a new checkForBeginTackle.
					tackleTimer = 28;
				}
				
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the index of the closest opposing player among list slots 6 to 10 standing inside
	/// this zone's rectangle, or -1 if none. A closer candidate replaces an earlier pick only if it
	/// is deeper in z, unless this defender's position is not "DB"; for a DB holding a receiver at
	/// z 30, a closer one at z 25 is ignored.
	/// </summary>
	private int findRecInZone() {
		int recInZone = -1;
		float prevDist = 10000;
		
		List<PlayerAI> checkedArray;
		
		if(onUserTeam) {
			checkedArray = mainScript.curCompScriptRef;
		} else {
			checkedArray = mainScript.curUserScriptRef;
		}
		
		// Only the upper five slots of the opposing list are checked.
		for(int i = 6; i < 11; i++) {
				UnityEngine.Vector3 pos = checkedArray[i].trans.position;
				// The rectangle is bounded by topLeft x and z, topRight x and botLeft z, which
				// relies on the corner swap in setupDefPlay keeping left as the smaller x.
				if(pos.x > topLeft.x && pos.z < topLeft.z && pos.x < topRight.x && pos.z > botLeft.z) {
					float currDist = UnityEngine.Vector3.Distance(checkedArray[i].trans.position, trans.position);
					if(currDist < prevDist) {
						if(recInZone != -1) {
							if(checkedArray[i].trans.position.z > checkedArray[recInZone].trans.position.z || position != "DB") {
								recInZone = i;
								prevDist = currDist;
							}
						} else {
							recInZone = i;
							prevDist = currDist;
						}
					}
				}
		}
		
		return recInZone;
	}
	
	/// <summary>
	/// Loads one defensive assignment from p: index 0 is defType, the rest depend on it. Man
	/// coverage reads two list indices, zone reads five (x, z) offsets from the ball spot in whole
	/// units, blitz reads one offset in half units, and kickoff keeps the current position.
	/// </summary>
	public void setupDefPlay(short[] p, int flip) {
		flipVal = flip;
		sprint = 60;
		caughtAnim = false;
		onOffense = false;
		speedMod = 0;
		defType = p[0];
		killBH = false;
		path = p;
		blockType = 0;
		reactionTimer = 0;
		
		if(defType == 1) {
			//man to man
			
			if(mainScript.userOnOffense) {
				// p[1] picks the receiver in the offense's list and p[2] this defender's slot in
				// the defense's list, so the receiver knows whom to stun.
				coverageOn = mainScript.curUserScriptRef[p[1]].trans;
				mainScript.curUserScriptRef[p[1]].coveringPlayerScript = mainScript.curCompScriptRef[p[2]];
			} else {
				coverageOn = mainScript.curCompScriptRef[p[1]].trans;
				mainScript.curCompScriptRef[p[1]].coveringPlayerScript = mainScript.curUserScriptRef[p[2]];
			}
		} else if (defType == 2) {
			//zone
			topLeft = new Vector3((p[1] * flipVal) + mainScript.ballOnHash, 0, p[2] + mainScript.ballOn);
			topRight = new Vector3((p[3] * flipVal) + mainScript.ballOnHash, 0, p[4] + mainScript.ballOn);
			botLeft = new Vector3((p[5] * flipVal) + mainScript.ballOnHash, 0, p[6] + mainScript.ballOn);
			botRight = new Vector3((p[7] * flipVal) + mainScript.ballOnHash, 0, p[8] + mainScript.ballOn);
			homePos = new Vector3((p[9] * flipVal) + mainScript.ballOnHash, 0, p[10] + mainScript.ballOn);
			// When mirrored, left and right corners trade places so topLeft keeps the smaller x;
			// with p[1] = -5, p[3] = 5 and flip -1, topLeft would sit at +5 before the swap.
			if(flipVal == -1) {
				UnityEngine.Vector3 temp = topLeft;
				topLeft = topRight;
				topRight = temp;
				
				temp = botLeft;
				botLeft = botRight;
				botRight = temp;
			}
			
		} else if (defType == 3) {
			//blitz
			target = new Vector3(((p[1] * 0.5f) * flipVal) + mainScript.ballOnHash, 0, (p[2] * 0.5f) + mainScript.ballOn);
		} else if (defType == 4) {
			target = trans.position;
		}
	}
	
	/// <summary>
	/// On pass plays defenders pursue at once; on run plays a defender within one unit of the line
	/// reacts after one call and deeper ones wait longer.
	/// </summary>
	public void detectHandoff() {
		if(mainScript.playType == PlayType.Pass) {
			killBH = true;
		} else {
			if(trans.position.z < mainScript.ballOn + 1) {
				//they line up near the LOS
				reactionTimer = 1;
			} else {
				if(onUserTeam) {
					//1 -> 13
					
					reactionTimer = (14 - mainScript.difficulty);
				} else {
					// Computer defenders wait longer the more the user has passed: 3 total passes,
					// 1 in a row and difficulty 5 give 15, four calls of delay, capped at 20.
					reactionTimer = Mathf.Min(20, (mainScript.totalPassPlays + (mainScript.conseqPassPlays*2)+ (mainScript.difficulty * 2)));
				}
			}
		}
	}
	
	/// <summary>
	/// Per-tick logic for offensive players without the ball. After a turnover they defend;
	/// otherwise the first matching case among catching, block release, loose ball and blocking
	/// picks target, then route following advances waypoints, movement is applied, and pass-play
	/// receivers that drifted out of bounds get a new target.
	/// </summary>
	public void runOffense () {
		if (tackleTimer < 30) {
			tackleTimer += 2;
			if (tackleTimer >= 30) {
				setTackleType(0);
				caughtAnim = false;
			}
		}
		
		if(mainScript.turnover) {
			if(isBlocking) {
				// Block release: 4 per call off blockDuration, ending at zero or when the pair
				// drifts over 1.5 apart; both players and animators are released together. A
				// duration of 30 lasts eight calls.
				axisScript.FaceDirection(gameObject, inBlockWithScript.trans.position);
				
				blockDuration -= 4;
				if(blockDuration <= 0 || UnityEngine.Vector3.Distance(trans.position, inBlockWithScript.trans.position) > 1.5f) {
					isBlocking = false;
					reachedGoal = false;
					inBlockWithScript.isBlocking = false;
					inBlockWithScript.getAnimator().SetBool(hash.isBlockingBool, false);
					anim.SetBool(hash.isBlockingBool, false);
				}
			} else if(anim.GetCurrentAnimatorStateInfo(0).nameHash != hash.tackleState && mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled && UnityEngine.Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < 1.2f) {
				// Unlike checkForBeginTackle, this lunge neither sets caughtAnim nor records new
				// tackle geometry.
				setTackleType(1);
				rigidbd.velocity = trans.forward * 15;
			} else if(mainScript.ballHolder != null && !mainScript.ballHolderScript.isTackled && anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.tackleState && UnityEngine.Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position) < distToAllowTackle) {
				caughtAnim = true;
				mainScript.ballHolderScript.isTackled = true;
				if(savedDot < -0.9f) {
					PlaySound(1);
					mainScript.ballHolderScript.setTackleType(4);
				} else if(savedDot > 0.9f) {
					PlaySound(0);
					mainScript.announcerScript.PlayBigHit();
					mainScript.shakeCamera();
					
					mainScript.ballHolderScript.setTackleType(5);
				} else {
					PlaySound(1);
					float windowStart = savedBHAng + 10;
					if(windowStart > 360) {
						windowStart -= 360;
					}
					
					float windowEnd = savedBHAng + 180;
					if(windowEnd > 360) {
						windowEnd -= 360;
					}
					
					if(savedTackleAng > windowStart && savedTackleAng <= windowEnd) {
						mainScript.ballHolderScript.setTackleType(2);
					} else {
						mainScript.ballHolderScript.setTackleType(3);
					}
				}
				
				mainScript.endPlay(PlayEndType.Tackle);
			} else if(mainScript.ballHolder != null) {
				float bhDist = Vector3.Distance(trans.position, mainScript.ballHolderScript.trans.position);
				if(mainScript.ballHolderScript.rigidbd.velocity == UnityEngine.Vector3.zero) {
					target = mainScript.ballHolderScript.trans.position;
				} else {
					UnityEngine.Vector3 diffVec = trans.position - mainScript.ballHolderScript.trans.position;
					float dotProd = UnityEngine.Vector3.Dot(mainScript.ballHolderScript.trans.forward, diffVec);
					if(dotProd < 0) {
						//BH facing away from defender
						target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * bhDist * 0.4f) + (UnityEngine.Vector3.back * bhDist * 0.5f);
					} else {
						target = mainScript.ballHolderScript.trans.position + (mainScript.ballHolderScript.trans.forward * bhDist * 0.6f);
					}
				}
				
				if(target.x > 12.7f) {
					target = new Vector3(12.7f, 0, target.z);	
				} else if(target.x < -12.7f) {
					target = new Vector3(-12.7f, 0, target.z);	
				} 
				
				if(target.z > 52.5f) {
					target = new Vector3(target.x, 0, 52.5f);
				} else if(target.z < -4.5f){
					target = new Vector3(target.x, 0, -4.5f);
				}
				
				if(mainScript.ballHolderScript.isTackled) {
					target = trans.position;
				}
					
			} else {
				target = mainScript.ballScript.trans.position;
			}
			
			float distToTarget = UnityEngine.Vector3.Distance(trans.position, target);
			
			// After a turnover, movement depends only on distance to target; route following below
			// is skipped.
			if(distToTarget > .2f) {
				v = 1;
			} else {
				v = 0;
			}
		} else if ((forceMove && !caughtAnim && mainScript.ballState != 4)) {
			float d = UnityEngine.Vector3.Distance(trans.position, mainScript.ballScript.trans.position);
			float dist = UnityEngine.Vector3.Distance(target, trans.position);
			
			if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.idleState){
				if(d < 4 + distAdj && mainScript.ballScript.trans.position.y < 1.5f + heightAdj){
					setCatchType(1);
				} else if(d < 4 + distAdj && mainScript.ballScript.trans.position.y < 2.5f + heightAdj){
					setCatchType(2);
				} else if(target.z == 52.5f && d < 8 + distAdj && dist < .5f){
					setCatchType(3);
				}
			} else if(anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState){
				if(d < 4 + distAdj && mainScript.ballScript.trans.position.y < 1.7f + heightAdj){
					setCatchType(5);
				} else if(d < 4 + distAdj && mainScript.ballScript.trans.position.y < 2.5f + heightAdj){
					setCatchType(6);
				} else if(target.z == 52.5f && d < 8 + distAdj && dist < .5f){
					setCatchType(3);
				}
	        }
		} else if(anim.GetInteger(hash.catchTypeInt) != 0 && mainScript.ballState == 4) {
			// Once ballState reaches 4 the catch parameter is cleared and the player stops
			// steering.
			anim.SetInteger(hash.catchTypeInt, 0);
			reachedGoal = true;
		} else if(isBlocking) {
			axisScript.FaceDirection(gameObject, inBlockWithScript.trans.position);
			
			blockDuration -= 4;
			if(blockDuration <= 0 || UnityEngine.Vector3.Distance(trans.position, inBlockWithScript.trans.position) > 1.5f) {
				isBlocking = false;
				reachedGoal = false;
				inBlockWithScript.isBlocking = false;
				inBlockWithScript.getAnimator().SetBool(hash.isBlockingBool, false);
				anim.SetBool(hash.isBlockingBool, false);
			}
		} else if(mainScript.ballState == 6 || ((mainScript.playType == PlayType.Punt || mainScript.onsideKick) && mainScript.ballThrown)) {
			target = mainScript.ballScript.trans.position;
		} else if(lookForBlockers) {
			target = findBlockTarget();
			
			if(target == UnityEngine.Vector3.zero) {
				// With no one to block, blockType 1 escorts 2 units on the high-z side of the ball
				// holder; other block types hold position.
				if(blockType == 1) {
					if(mainScript.ballHolder != null) {
						target = mainScript.ballHolderScript.trans.position + new UnityEngine.Vector3(0, 0, 2);
						if(UnityEngine.Vector3.Distance(trans.position, target) < 0.2f) {
							reachedGoal = true;
						} else {
							reachedGoal = false;	
						}
					} else {
						target = mainScript.ballScript.trans.position;	
					}
				} else {
					target = trans.position;
				}
			}
		}
		
		// Route following: beyond 0.25 units the player keeps moving; on arrival a catch approach
		// stops and faces the passer, while a route advances to the next triple.
		if(!reachedGoal && (!mainScript.turnover)) {
			float distToTarget = UnityEngine.Vector3.Distance(trans.position, target);
			if(distToTarget > .25f) {
				v = 1;
			} else {
				if(forceMove) {
					reachedGoal = true;
					
					if(mainScript.userOnOffense) {
						axisScript.FaceDirection(gameObject, mainScript.curUserScriptRef[5].trans.position);
					} else {
						axisScript.FaceDirection(gameObject, mainScript.curCompScriptRef[5].trans.position);
					}
					
				} else {
					// pathIndex starts at 1, so a path of length 7 (blockType plus two triples)
					// visits 1, then 4, and reaching 7 ends the route.
					pathIndex += 3;
					
					if(path != null && pathIndex >= path.Length) {
						v = 1;
						// A non-blocker on a pass play whose route is done runs toward the far
						// sideline at x ±18 with up to 3 units of z drift; others turn into
						// blockers.
						if(blockType == 0 && mainScript.playType == PlayType.Pass) {
								if(trans.position.x < 0) {
									target = new Vector3(18, 0, trans.position.z + Random.Range(0f, 3f));	
								} else {
									target = new Vector3(-18, 0, trans.position.z + Random.Range(0f, 3f));	
								}
						} else {
							lookForBlockers = true;	
						}
					} else {
						v = 1;
						// Each new waypoint reached beyond the ball spot stuns the defender
						// covering this receiver for getStunDuration.
						if(coveringPlayerScript != null) {
							if(trans.position.z > mainScript.ballOn) {
								coveringPlayerScript.stunDur = getStunDuration();
							}
						}
						// Waypoint x and z are half units, x mirrored by flipVal and measured from
						// ballOnHash, z from ballOn; the third value sets speedMod.
						speedMod = path[pathIndex + 2] * 0.1f;
						target = new Vector3((path[pathIndex] * 0.5f) * flipVal + mainScript.ballOnHash, 0, (path[pathIndex + 1] * 0.5f) + mainScript.ballOn);
					}
				}
			}
		} else if(!mainScript.turnover) {
			// A player marked at goal stands still.
			v = 0;
		}
		
		MovementManagement(v);
		
		// Runs after MovementManagement, so a new target here is only steered toward on the next
		// call; receivers past z 52.5 or a sideline are sent back inside across the field.
		if(!forceMove && !mainScript.turnover && mainScript.playType == PlayType.Pass) {
			//Bring back guys to the los
			if(trans.position.z > 52.5f) {
				if(trans.position.x < 0) {
					target = new Vector3(18, 0, 52 - Random.Range(0, 4.3f));	
				} else {
					target = new Vector3(-18, 0, 52 - Random.Range(0, 4.3f));	
				}
			} else if(trans.position.x < -12.7f) {
				float targetZ = Mathf.Max(mainScript.ballOn, trans.position.z + Random.Range(0f, 10f));
				target = new Vector3(18, 0, targetZ);
			} else if(trans.position.x > 12.7f) {
				float targetZ = Mathf.Max(mainScript.ballOn, trans.position.z + Random.Range(0f, 10f));
				target = new Vector3(-18, 0, targetZ);
			}
		}
	}
	
	/// <summary>
	/// Per-tick logic for the ball holder: a QB in the pocket on a pass looks for receivers and
	/// dodges rushers, a runner behind the line follows a hole, and past the line the carrier runs
	/// for z 52 while sidestepping threats. v stays 1 except when the QB faces no rushers.
	/// </summary>
	public void runOffenseBH () {
		float v = 1;
		if(position == "QB" && !mainScript.forceQBScamble && mainScript.playType == PlayType.Pass && trans.position.z < mainScript.ballOn - .4f) {
			//optimal pocket is .4 units behind ball, qb retreats outside of pocket
			if(mainScript.playTimer % 20 == 0) {
				// Receiver search runs only on ticks where playTimer is a multiple of 20.
				mainScript.findOpenReceiver();
			}
			Vector3 passRusherPos = findPassRushers();
			// findPassRushers returns zero for no rushers, Vector3.back when rushers close from
			// both sides, or one rusher's position.
			if(passRusherPos == UnityEngine.Vector3.zero) {
				v = 0;
				trans.rotation = Quaternion.LookRotation(new UnityEngine.Vector3(0, 0, 52));	
			} else if(passRusherPos != UnityEngine.Vector3.back) {
				//scamble away from opponent that is near
				//increases over time
				
				float sprintTime = 1300 - (mainScript.userDifficulty * 60);
				// Scramble speed bonus starts at 0.4 and fades with playTimer; at userDifficulty 5
				// sprintTime is 1000, so playTimer 200 gives 0.2 and anything past 300 is floored
				// at 0.1.
				speedMod = 0.4f - (mainScript.playTimer / sprintTime);
				if(speedMod < 0.1f) {
					speedMod = 0.1f;
				}
				if(passRusherPos.x > trans.position.x) {
					target = trans.position + UnityEngine.Vector3.left;
				} else {
					target = trans.position + UnityEngine.Vector3.right;
				}
				//heads twards endzone if qb near side line
				if(Mathf.Abs(trans.position.x) > 7.5f) {
					// Beyond x ±7.5 the sidestep also gains one unit toward +z.
					target += UnityEngine.Vector3.forward;
				}
			} else {
				//scamble towards endzone
				target = new Vector3(trans.position.x, 0, 52);
			}
		} else if(((mainScript.forceQBScamble && position == "QB") || (position != "QB" && mainScript.playType == PlayType.Run)) && trans.position.z < mainScript.ballOn - .1f) {
			//run back insert guys
			if(!foundHole) {
				// foundHole is reset in setPlayInfo and not set here, so the hole is looked up
				// again on every call behind the line.
				target = mainScript.findHole();
				UnityEngine.Debug.DrawLine(trans.position, target, Color.green);	
			}
		} else if(position != "QB" || trans.position.z > mainScript.ballOn - .1f) {
			// Carriers past the line drop any scramble bonus before choosing their path.
			speedMod = 0;
			
			//run toward endzone unless following a block of slow down to dodge a tackle
			Vector3 tacklerPos = findPotTacklers();
			// A threat ahead makes the carrier turn 80 degrees off the line to it, side chosen by
			// whose x is larger, and aim one unit that way; a zero result, including the flanked
			// case from findPotTacklers, means run straight.
			if(tacklerPos != UnityEngine.Vector3.zero) {
				//otherwise if there are opponents close to a bh
				//they change course to avoid them
				
				//Reacts to which side the tackler is on
				Vector3 targetDir = tacklerPos - trans.position;
				if(targetDir != UnityEngine.Vector3.zero) {
					pivotTrans.rotation = Quaternion.LookRotation(targetDir, UnityEngine.Vector3.up);
					if(trans.position.x > tacklerPos.x) {
						pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, 80, 0);
					} else {
						pivotTrans.rotation = pivotTrans.rotation * Quaternion.Euler(0, -80, 0);
					}
					target = new Vector3(trans.position.x + pivotTrans.forward.x, 0, trans.position.z + pivotTrans.forward.z);
					
					//Draw Debug
					Debug.DrawLine(trans.position, target, Color.cyan);
					Debug.DrawLine(trans.position, tacklerPos, Color.red);
					
				} else {
					target = new Vector3(trans.position.x, 0, 52);	
				}
				
			} else {
				target = new Vector3(trans.position.x, 0, 52);
			}
		}
		MovementManagement(v);
	}
	
	/// <summary>
	/// Scans opponents that are not blocking, on the carrier's side of ballOn + 0.2 and within 3
	/// units. Returns zero for none, the first one found in list order, or Vector3.back once a
	/// later one is on the opposite x side of the first.
	/// </summary>
	private UnityEngine.Vector3 findPassRushers() {
		List<PlayerAI> checkedArray;
		
		if(onUserTeam) {
			checkedArray = mainScript.curCompScriptRef;
		} else {
			checkedArray = mainScript.curUserScriptRef;
		}	
						
		float minDist = 3f;
		Vector3 firstRusherPos = UnityEngine.Vector3.zero;
			for(int i = 0; i < 11; i++) {
				if(checkedArray[i].isBlocking == false) {
					if(checkedArray[i].trans.position.z < mainScript.ballOn + .2f) {
						float passRushDist = Vector3.Distance(checkedArray[i].trans.position, trans.position);
						if(passRushDist < minDist) {
							if(firstRusherPos == UnityEngine.Vector3.zero) {
								firstRusherPos = checkedArray[i].trans.position;
							} else {
								UnityEngine.Vector3 passRushPos = checkedArray[i].trans.position;
								
								if(firstRusherPos.x < trans.position.x) {
									if(passRushPos.x > trans.position.x) {
										return UnityEngine.Vector3.back;
									}
								} else if (firstRusherPos.x > trans.position.x) {
									if(passRushPos.x < trans.position.x) {	
										return UnityEngine.Vector3.back;
									}
								}
							}
						}
					}
				}
			}
					
			return firstRusherPos;
	}
	
	/// <summary>
	/// Like findPassRushers but looks ahead of the carrier in z, or behind after a turnover with a
	/// 5-unit radius. When threats stand on both x sides it returns zero, so the caller runs
	/// straight instead of dodging one.
	/// </summary>
	private UnityEngine.Vector3 findPotTacklers () {
		List<PlayerAI> checkedArray;
		
		if(onUserTeam) {
			checkedArray = mainScript.curCompScriptRef;
		} else {
			checkedArray = mainScript.curUserScriptRef;
		}	
						
		float minDist = 3;
		if(mainScript.turnover) {
			minDist = 5;	
		}
		Vector3 firstTacklerPos = UnityEngine.Vector3.zero;
			for(int i = 0; i < 11; i++) {
				if(checkedArray[i].isBlocking == false) {
					if((checkedArray[i].trans.position.z > trans.position.z && !mainScript.turnover) || (checkedArray[i].trans.position.z < trans.position.z && mainScript.turnover)) {
						float tackleDist = Vector3.Distance(checkedArray[i].trans.position, trans.position);
						if(tackleDist < minDist) {
							if(firstTacklerPos == UnityEngine.Vector3.zero) {
								firstTacklerPos = checkedArray[i].trans.position;
							} else {
								UnityEngine.Vector3 tacklePos = checkedArray[i].trans.position;
								
								if(firstTacklerPos.x < trans.position.x) {
									if(tacklePos.x > trans.position.x) {
											return UnityEngine.Vector3.zero;
									}
								} else if (firstTacklerPos.x > trans.position.x) {
									if(tacklePos.x < trans.position.x) {	
											return UnityEngine.Vector3.zero;
									}
								}
							}
						}
					}
				}
			}
					
			return firstTacklerPos;
	}
	
	/// <summary>
	/// Finds a block point among the team now on defense, chosen from userOnOffense and turnover.
	/// Candidates must be within 3 units, not already blocking, not the current partner, in tackle
	/// type 0, and blitzers unless convergeOnBall is set. Returns zero for none, else a point 0.8
	/// of the distance in front of the nearest one: 2 units away gives 1.6 units ahead of him.
	/// </summary>
	private UnityEngine.Vector3 findBlockTarget() {
		List<PlayerAI> checkedArray;
		if(mainScript.userOnOffense) {
			if(mainScript.turnover) {
				checkedArray = mainScript.curUserScriptRef;
			} else {
			
				checkedArray = mainScript.curCompScriptRef;
			}
		} else {
			if(mainScript.turnover) {
				checkedArray = mainScript.curCompScriptRef;
			} else {
				
				checkedArray = mainScript.curUserScriptRef;
			}
		}
		
		float minDist = 3;
		float bestDist = 100;
		Transform bestChoice = null;
		
		for(int i = 0; i < 11; i++) {
			
			PlayerAI playerChecked = checkedArray[i];
			float currDist = Vector3.Distance(trans.position, playerChecked.trans.position);
			
			if(currDist < minDist && currDist < bestDist && playerChecked.gameObject != inBlockWith && !playerChecked.isBlocking) {
				if(playerChecked.defType == 3 || mainScript.convergeOnBall) {
					if(playerChecked.tackleType == 0) {
						bestChoice = playerChecked.trans;
						bestDist = currDist;
					}
				}
			}
		}
		if(bestChoice == null) {
			return UnityEngine.Vector3.zero;	
		}
		return (bestChoice.position + (bestChoice.forward.normalized * bestDist * 0.8f));
	}
	
	/// <summary>
	/// Block length from ratings plus luck and rubber-banding. With the computer on offense at
	/// difficulty 7, blocking 80 and a roll of 10 give 117, a block breaker at 85 with 12 gives 97,
	/// and an early-play bonus of 12 returns 12 + 40 = 52, lasting 13 calls.
	/// </summary>
	private int getBlockDuration(PlayerAI defScript) {
		int offBlk = blocking + Random.Range(0, 25) + 20;
		int defBrk = defScript.getBlockBreaking() + Random.Range(0, 25);
		
		if(mainScript.turnover) {
			defBrk += 25;	
		}
		
		int custGlobalAdj = 0;
		
		if(mainScript.userOnOffense) {
			offBlk += (mainScript.difficulty * 2) + (mainScript.compScore - mainScript.userScore);
			if(mainScript.playType == PlayType.Run) {
				offBlk += (mainScript.difficulty * 1);
				offBlk += mainScript.conseqPassPlays * 4;
				offBlk += (mainScript.totalPassPlays - mainScript.totalRunPlays) * 3;
			} else {
				offBlk += (mainScript.difficulty * 4);
				offBlk += mainScript.conseqRunPlays * 7;
				offBlk += (mainScript.totalRunPlays - mainScript.totalPassPlays) * 3;
			}
			
			// Repeating a play cuts 100 per repeat, usually forcing the floor below.
			offBlk -= mainScript.samePlayCounter * 100;
			if(mainScript.playTimer < 200) {
				custGlobalAdj = (mainScript.difficulty * (3-mainScript.samePlayCounter)) + Random.Range(10, 20);
			}
		} else {
			offBlk += (14 - mainScript.difficulty);
			if(mainScript.playTimer < 200) {
				custGlobalAdj = Random.Range(10, 15);
			}
		}
		
		// The difference is floored at 1, so a block always lasts at least 2 plus the bonus.
		if(offBlk <= defBrk) {
			offBlk = defBrk+1;
		}
		
		return custGlobalAdj + ((offBlk - defBrk)*2);
	}
	
	/// <summary>
	/// Called on the tackler, so onUserTeam refers to the tackler's side. Base chance is the larger
	/// of the carrier's rating divided by 6 and 2.5 times the rating gap: 90 against 80 gives 25,
	/// so at difficulty 7 a user tackler faces an 18 percent break chance.
	/// </summary>
	private bool breakTackle(int tackleBreak, int tackle) {
		int breakChance;
		if(onUserTeam) {
			breakChance = (int)Mathf.Max((tackleBreak/6.0f), ((tackleBreak-tackle)*2.5f)) - mainScript.difficulty - (mainScript.samePlayCounter*4);	
		} else {
			breakChance = (int)Mathf.Max((tackleBreak/6.0f), ((tackleBreak-tackle)*2.5f)) + (mainScript.difficulty - 7);
			breakChance += (int)((mainScript.compScore - mainScript.userScore)/1.5f);
		}
		
		// Random.Range with ints gives 0..99, so breakChance is the percentage directly; zero or
		// less never breaks.
		return (Random.Range(0, 100) < breakChance);
	}
	
	/// <summary>
	/// With the user on offense at difficulty 8 this is 9, but two repeats of the same play make it
	/// -1, which causes no stun; otherwise it uses integer division, so difficulty 7 gives 4 - 2 =
	/// 2.
	/// </summary>
	private int getStunDuration() {
		if(mainScript.userOnOffense) {
			return (int)(mainScript.difficulty*1.25f - 1 - (mainScript.samePlayCounter*5));
		} else {
			return 4 - mainScript.difficulty/3;
		}
	}
	
	/// <summary>
	/// No fumbles on conversion attempts, punts, turnovers or after a fumble already happened this
	/// play. Otherwise the chance is 1 in fum, since Random.Range(0, fum) returns 0..fum-1; a QB
	/// carrying past the ball spot loses 15, so 80 becomes 1 in 65.
	/// </summary>
	private bool checkForFumble(int fum) {
		if(mainScript.runningPat || mainScript.playType == PlayType.Punt || mainScript.turnover || mainScript.fumbleOcc) {
			return false;
		}
		
		if(mainScript.ballHolderScript.position == "QB") {
			if(mainScript.ballHolderScript.trans.position.z > mainScript.ballOn) {
				fum -= 15;
			}
		}
		
		int ran = Random.Range(0, fum);
		
		return (ran == 1);
	}
	
	/// <summary>
	/// Starts catch animation i. Types below 4 make non-QBs face the passer, slot 5 of the
	/// offense's list; types above 4 enable animator layer 1 and face target when over a unit away.
	/// Type 3 also raises and widens the collider and snaps the player onto a target within one
	/// unit; type 4 takes neither facing branch.
	/// </summary>
	public void setCatchType(int i) {
		caughtAnim = true;
		anim.SetInteger(hash.catchTypeInt, i);
		if(i < 4 && getPosition() != "QB") {
			if(mainScript.userOnOffense) {
				axisScript.FaceDirection(gameObject, mainScript.curUserScriptRef[5].trans.position);
			} else {
				axisScript.FaceDirection(gameObject, mainScript.curCompScriptRef[5].trans.position);
			}
		} else if (i > 4) {
			anim.SetLayerWeight(1, 1);
			
			if(UnityEngine.Vector3.Distance(target, trans.position) > 1 && getPosition() != "QB") {
				axisScript.FaceDirection(gameObject, target);
			}
		}
		
		if(i == 3) {	
			capCollider.center = new UnityEngine.Vector3(0, 1.65f, 0);
			capCollider.radius = 0.4f;
			
			reachedGoal = true;
			
			if(UnityEngine.Vector3.Distance(trans.position, target) < 1) {
				trans.position = target;
			}
		}
				
	}
	
	/// <summary>
	/// Sends a receiver to a catch spot and arms the catch windows. Spots past a sideline or the
	/// end line are moved along the ball's flight line to x ±12.7 or z 52.5.
	/// </summary>
	public void gotoCatchPos(UnityEngine.Vector3 dest) {
		forceMove = true;
		reachedGoal = false;
		speedMod = 0;
		target = dest;
		v = 0.5f;
		
		distAdj = ballScript.passVelocity/10.0f;
		heightAdj = ballScript.passVelocity/15.0f;
		
		if(dest.x > 12.7f) {
			// With ballRotation 45 and the ball at x 2.7, z 20, the angle is 45, distB is 10 and
			// ydist 10, giving (12.7, 0, 30.2).
			float angle = 90 - ballScript.ballRotation;
			float distB = 12.7f - mainScript.ballScript.trans.position.x;
			float ydist = Mathf.Tan(angle * Mathf.Deg2Rad) * distB;
			
			target = new Vector3(12.7f, 0, ydist + mainScript.ballScript.trans.position.z + .2f);
		} else if(dest.x < -12.7f) {
			float angle = ballScript.ballRotation - 270;
			float distA = 12.7f + mainScript.ballScript.trans.position.x;
			float ydist = Mathf.Tan(angle * Mathf.Deg2Rad) * distA;
			
			target = new Vector3(-12.7f, 0, ydist + mainScript.ballScript.trans.position.z + .2f);
		} else if(dest.z > 52.5f) {
			// End-line spots are projected from the passer, index 5 of this receiver's team.
			PlayerAI passer = onUserTeam ? mainScript.curUserScriptRef[5] : mainScript.curCompScriptRef[5];
			// With ballRotation 10 and the passer at z 22.5, distB is 30 and xdist about 5.3, so
			// the spot is 5.3 units right of the passer on the end line.
			if(dest.x > 0) {
				float angle = ballScript.ballRotation;
				float distB = 52.5f - passer.trans.position.z;
				float xdist = Mathf.Tan(angle * Mathf.Deg2Rad) * distB;
				
				target = new Vector3(passer.trans.position.x + xdist, 0, 52.5f);
			} else {
				float angle = 360 - ballScript.ballRotation;
				float distB = 52.5f - passer.trans.position.z;
				float xdist = Mathf.Tan(angle * Mathf.Deg2Rad) * distB;
				
				target = new Vector3(passer.trans.position.x - xdist, 0, 52.5f);
			}
		}
	}
	
	/// <summary>
	/// Loads an offensive route: QBs on run plays use the fixed run speed, path[0] becomes
	/// blockType, and the first triple at index 1 sets target and speedMod. The collider goes back
	/// to its normal size, undoing the enlargement from catch type 3.
	/// </summary>
	public void setupOffPlay(short[] p, int flip) {
		if(position == "QB" && mainScript.playType == PlayType.Run) {
			speed = runPlaySpeed;
		} else {
			speed = savedSpeed;	
		}
		
		flipVal = flip;
		lookForBlockers = false;
		
		sprint = 60;
		
		onOffense = true;
		forceMove = false;
		reachedGoal = false;
		path = p;
		pathIndex = 1;
		blockType = p[0];
		target = new Vector3(((path[1] * 0.5f) * flipVal) + mainScript.ballOnHash, 0, (path[2] * 0.5f) + mainScript.ballOn);
		speedMod = path[3] * 0.1f;
		caughtAnim = false;
		
		capCollider.center = new UnityEngine.Vector3(0, 0.9f, 0);
		capCollider.radius = 0.2f;
		anim.SetLayerWeight(1, 1);
	}
	
	/// <summary>
	/// Swaps in a new route, aiming at its first waypoint with the current flipVal; pathIndex is
	/// left as it is.
	/// </summary>
	public void SetRecPath(short[] p) {
			blockType = p[0];
			path = p;
			target = new Vector3(((path[1] * 0.5f) * flipVal) + mainScript.ballOnHash, 0, (path[2] * 0.5f) + mainScript.ballOn);
			speedMod = path[3] * 0.1f;
	}
	
	public float getSpeed() {
		return speed;
	}
	
	public int getTackleBreaking() {
		return tackleBreaking;
	}
	
	public int getFumbling() {
		return fumbling;
	}
	
	public int getCatching() {
		return catching;
	}	
	
	public int getBlocking() {
		return blocking;
	}
	
	public int getThrowingAccuracy() {
		return throwingAccuracy;
	}
	
	public int getKickingPower() {
		return kickingPower;
	}
	
	public int getKickingAccuracy() {
		return kickingAccuracy;
	}
	
	public int getBlockBreaking () {
		return blockBreaking;	
	}
	
	public int getTackling() {
		return tackling;
	}
	
	public int getNumber() {
		return number;
	}
	
	public string getName() {
		return playerName;
	}
	
	public string getPosition() {
		return position;
	}
	
	public Animator getAnimator() {
		return anim;
	}
	
	/// <summary>
	/// Drops any route or scramble speed bonus, leaving the base speed.
	/// </summary>
	public void resetSpeed () {
		speedMod = 0;
	}
	
	/// <summary>
	/// Resets animator parameters and play flags between plays; stances 0 and 3 are applied after a
	/// random delay so players do not settle in unison. tackleTimer returns to its idle value of
	/// 30.
	/// </summary>
	public void setPlayInfo (int stance, int playType) {
		foundHole = false;
		caughtAnim = false;
		
		anim.SetBool("PlayActive", false);
		if(stance == 3 || stance == 0) {
			anim.SetInteger("Stance", -1);
			StartCoroutine(SetStanceDelay(stance));
		} else {
			anim.SetInteger("Stance", stance);
		}
		anim.SetInteger("PlayType", playType);
		anim.SetBool("IsBlocking", false);
		anim.SetBool("HasBall", false);
		setTackleType(0);
		anim.SetInteger("CatchType", 0);
		
		lookForBlockers = false;
		isTackled = false;
		isBlocking = false;
		inBlockWith = null;
		inBlockWithScript = null;
		
		tackleTimer = 30;
	}
	
	/// <summary>
	/// Waits 0 to 0.4 seconds, then applies the stance; stance 3 also gets a random playback speed
	/// from 0.5 to 1.2 so idle loops drift apart.
	/// </summary>
	private IEnumerator SetStanceDelay(int stance) {
		yield return new WaitForSeconds(Random.Range(0f, 0.4f));
		
		if(stance == 3) {
			anim.speed = Random.Range(0.5f, 1.2f);	
		}
		anim.SetInteger("Stance", stance);
	}
	
	public void setPlayActive (bool act) {
		anim.SetBool("PlayActive", act);
	}
	
	/// <summary>
	/// Keeps the field and animator parameter in step; findBlockTarget reads the field on opponents
	/// to skip players already tackling.
	/// </summary>
	public void setTackleType(int t) {
		tackleType = t;
		anim.SetInteger("TackleType", t);
	}
}
