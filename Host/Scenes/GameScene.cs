/*
 * Builds the match scene in code. One GameController object carries the setup components, and
 * GameSetup gets a reference to each of them and to every object the helpers below create. Clips
 * turns a base name and a count into numbered clips. Field places a renderer object along the
 * field's z axis. Player builds the roster prefab, and Body adds the skin and uniform renderers
 * that the prefab and each sideline player share. The audio pool is filled before Player and the
 * stadium source read from it, and Hud runs last, once the controller and camera exist.
 */
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The match: the GameController (GameSetup with the playbook, hash ids, rosters, uniforms, mods and the audio
	/// pool), the player prefab the rosters are cloned from, the ball, the field, both sidelines, the camera rig,
	/// the announcer and QB audio, the name tags, the weather; the HUD and the pickers are in GameHud.cs.
	/// PersistentData comes from the scene that loads this one.
	/// </summary>
	public static partial class GameScene
	{
		public static void Build()
		{
			SceneFadeScript fader = Kit.Fader();
			// GameSetup's Awake reads the rosters and uniforms, so their Awake comes first on the same object.
			GameObject gc = Kit.Obj("GameController", null, "GameController");
			HashIDs hash = gc.AddComponent<HashIDs>();
			Plays plays = gc.AddComponent<Plays>();
			TeamRosterScript roster = gc.AddComponent<TeamRosterScript>();
			TeamUniformSelector uniforms = gc.AddComponent<TeamUniformSelector>();
			ModManager mods = gc.AddComponent<ModManager>();
			AudioModManager audioMods = gc.AddComponent<AudioModManager>();
			AudioPool pool = gc.AddComponent<AudioPool>();
			SollaNexScript axis = gc.AddComponent<SollaNexScript>();
			GameSetup g = gc.AddComponent<GameSetup>();
			// These cross links between components are plain field assignments, done before
			// GameSetup is handed its own references.
			mods.audioManager = audioMods;
			audioMods.audioPool = pool;
			g.hash = hash; g.plays = plays; g.teamRosterScript = roster; g.uniformSelector = uniforms;
			g.modManager = mods; g.audioPool = pool; g.axisScript = axis; g.fadeScript = fader;

			// The sounds no mod folder fills.
			pool.mainScript = g;
			pool.crowdBoo = Clips("CrowdBoo", 2);
			pool.crowdCheer = Clips("CrowdCheer", 2);
			pool.crowdDisapointed = Clips("CrowdDisappointed", 2);
			pool.ballSounds = Clips("Ball", 3); // ground, catch, kick
			pool.playerSounds = Clips("Player", 2);
			pool.playoffIntro4 = Clips("PlayoffIntro4", 1);
			pool.wonAxisBowl = Clips("WonBowl", 1);
			pool.ambience = Clips("Ambience", 1);
			pool.ballCaught = Clips("BallCaught", 1);
			pool.ballHitsGround = Clips("BallHitsGround", 1);
			pool.ballKicked = Clips("BallKicked", 1);
			pool.block = Clips("Block", 2);
			pool.blocking = Clips("Blocking", 1);
			pool.enterTheChampionsTheme = Clips("ChampionsTheme", 1);
			pool.sportCompetitionTheme = Clips("CompetitionTheme", 1);
			pool.tackle = Clips("Tackle", 3); // the big hit, then the others
			pool.whistle = Clips("Whistle", 1);

			// Player copies pool.playerSounds, so it has to come after that array is filled above.
			g.playerPrefab = Player(pool);
			// The two sidelines mirror each other, at x = -14 and x = 14.
			g.homeSideline = Sideline("HomeSideline", -14f);
			g.awaySideline = Sideline("AwaySideline", 14f);
			// Index i holds texture Number(i + 1), so index 0 is Number1 and index 98 is Number99.
			g.jerseyNumbers = Kit.Many(99, i => Kit.Tex("Number" + (i + 1)));
			g.faceSkins = Kit.Many(5, i => Kit.Mat("Face" + (i + 1)));
			g.bodySkins = Kit.Many(5, i => Kit.Mat("Body" + (i + 1)));

			GameObject ball = Kit.Obj("Ball");
			BallScript ballScript = ball.AddComponent<BallScript>();
			ballScript.trans = ball.transform;
			ballScript.rigidbd = ball.AddComponent<Rigidbody>();
			ballScript.ballCollider = ball.AddComponent<SphereCollider>();
			ballScript.ballCollider.radius = 0.1f;
			ball.AddComponent<AudioSource>();
			// ball and football name the same object.
			g.ball = g.football = ball;
			g.ballScript = ballScript;
			g.ballAnim = ball.AddComponent<Animator>();

			// Unlike the jersey numbers, these names count from zero: EndZone0 to EndZone31.
			g.endZoneGraphics = Kit.Many(32, i => Kit.Tex("EndZone" + i));
			g.endZone1 = Field("EndZone1", -2.4f);
			g.endZone2 = Field("EndZone2", 50.4f);
			g.lineOfScrimmage = Field("LineOfScrimmage", 0);
			g.lineOfScrimTrans = g.lineOfScrimmage.transform;
			g.firstDownLine = Field("FirstDownLine", 0);
			g.firstDownTrans = g.firstDownLine.transform;
			g.fgNets = Field("GoalNets", 53f);
			g.fgUprights = Field("GoalPosts", 53f);
			g.tee = Kit.Hidden("Tee");
			g.passCircle = Kit.Hidden("PassCircle");
			g.passCircle.AddComponent<MeshRenderer>();
			g.passCircleTrans = g.passCircle.transform;
			g.landingSpot = Field("LandingSpot", 0);
			// Field builds the landing spot visible, so its renderer is switched off here; the
			// separate PassLocation object carries the LandingSpotScript.
			g.landingSpot.renderer.enabled = false;
			GameObject passSpot = Field("PassLocation", 0);
			passSpot.AddComponent<Animation>();
			g.landingSpotScript = passSpot.AddComponent<LandingSpotScript>();
			g.daySkybox = Kit.Mat("DaySky");
			g.nightSkybox = Kit.Mat("NightSky");
			g.overcastSkybox = Kit.Mat("OvercastSky");
			g.rainFX = Kit.Hidden("Rain");
			g.rainFX.AddComponent<ParticleEmitter>();
			g.rainFX.AddComponent<SplashScript_Legacy>().splash = Kit.Hidden("Splash").transform;
			g.snowFX = Kit.Hidden("Snow");
			g.snowFX.AddComponent<ParticleEmitter>();
			AudioSource crowd = Kit.Add<AudioSource>("Stadium");
			// This relies on pool.ambience having been filled with one clip above.
			crowd.clip = pool.ambience[0];
			crowd.loop = true;
			crowd.Play(); // plays on awake
			g.stadium = crowd.gameObject;

			g.nameHolder = Kit.Obj("NameTag").transform;
			g.playerTxt = Kit.Label("PlayerName", g.nameHolder.gameObject);
			g.playerTxtTrans = g.playerTxt.transform;
			g.nameHolderP2 = Kit.Obj("NameTagP2").transform;
			g.playerTxtP2 = Kit.Label("PlayerNameP2", g.nameHolderP2.gameObject);
			g.playerTxtP2Trans = g.playerTxtP2.transform;

			CameraMovement cam = Kit.Add<CameraMovement>("CameraRig");
			cam.mainScript = g;
			cam.trans = cam.transform;
			// The camera is tagged MainCamera, so Camera.main finds it. It is a child of the rig,
			// so it moves with the rig's transform.
			Camera mainCamera = Kit.Add<Camera>("Main Camera", cam.gameObject, "MainCamera");
			cam.cameraTrans = mainCamera.transform;
			g.cameraScript = cam;

			AnnouncerScript announcer = Kit.Add<AnnouncerScript>("Announcer");
			announcer.gameObject.AddComponent<AudioSource>();
			announcer.mainScript = g;
			announcer.audioPool = pool;
			g.announcerScript = announcer;
			QBAudioScript qb = Kit.Add<QBAudioScript>("QBAudio");
			qb.gameObject.AddComponent<AudioSource>();
			qb.audioPool = pool;
			g.qbAudioScript = qb;

			// Hud is handed the controller, the rig and the camera built above, so it has to come
			// after them.
			Hud(g, cam, mainCamera);
		}

		static AudioClip[] Clips(string name, int count)
		{
			// i starts at 0, so names use i + 1. For example, Clips("Tackle", 3) asks for Tackle1,
			// Tackle2 and Tackle3.
			return Kit.Many(count, i => Kit.Clip(name + (i + 1)));
		}

		static GameObject Field(string name, float z)
		{
			// Every Field object sits at x = 0 and ground height, and only z differs: from -2.4
			// for EndZone1 to 53 for the nets and posts.
			GameObject g = Kit.Add<MeshRenderer>(name).gameObject;
			g.transform.position = new Vector3(0, 0, z);
			return g;
		}

		/// <summary>The prefab each roster player is cloned from; kept hidden, as a prefab is not in the scene.</summary>
		static GameObject Player(AudioPool pool)
		{
			GameObject p = Kit.Hidden("Player");
			PlayerAI ai = p.AddComponent<PlayerAI>();
			ai.trans = p.transform;
			ai.anim = p.AddComponent<Animator>();
			ai.rigidbd = p.AddComponent<Rigidbody>();
			ai.capCollider = p.AddComponent<CapsuleCollider>();
			p.AddComponent<AudioSource>();
			ai.playerSounds = pool.playerSounds;
			GameObject model = Kit.Obj("Model", p);
			ai.playerTrans = model.transform;
			// Body fills PlayerAI's renderer fields and its UniformManager directly, through out
			// parameters.
			Body(model, out ai.faceRend, out ai.neckRend, out ai.bodyRend, out ai.uniManager);
			ai.rightHand = Kit.Obj("RightHand", model).transform;
			// RightFinger hangs under RightHand, while LeftFinger is a direct child of the model.
			ai.rightHandFinger = Kit.Obj("RightFinger", ai.rightHand.gameObject).transform;
			ai.leftHandFinger = Kit.Obj("LeftFinger", model).transform;
			ai.pivotTrans = Kit.Obj("Pivot", p).transform;
			ai.circle = Kit.Add<MeshRenderer>("Circle", p).transform;
			return p;
		}

		/// <summary>Skin renderers, and the uniform renderers the UniformManager dresses.</summary>
		static void Body(GameObject model, out Renderer face, out Renderer neck, out Renderer body, out UniformManager uni)
		{
			face = Kit.Add<SkinnedMeshRenderer>("Face", model);
			neck = Kit.Add<SkinnedMeshRenderer>("Neck", model);
			body = Kit.Add<SkinnedMeshRenderer>("Body", model);
			uni = model.AddComponent<UniformManager>();
			// The array holds the jersey, the pants and the helmet, in that order.
			Renderer[] parts = { Kit.Add<SkinnedMeshRenderer>("Jersey", model), Kit.Add<SkinnedMeshRenderer>("Pants", model), Kit.Add<SkinnedMeshRenderer>("Helmet", model) };
			// These UniformManager fields are written by name through Set, not by plain
			// assignment.
			Set(uni, "uniformComponents", parts);
			Set(uni, "jerseyNumber", Kit.Add<SkinnedMeshRenderer>("JerseyNumber", model));
		}

		static SidelineManager Sideline(string name, float x)
		{
			SidelineManager side = Kit.Add<SidelineManager>(name);
			// The six players stand at z = 12 + 4i, that is 12, 16, 20, 24, 28 and 32, all at the
			// sideline's x.
			side.players = Kit.Many(6, i =>
			{
				GameObject p = Kit.Obj(name + "Player" + i, side.gameObject);
				p.transform.position = new Vector3(x, 0, 12 + i * 4);
				SidelinePlayer s = p.AddComponent<SidelinePlayer>();
				// i % 3 == 2 picks i = 2 and i = 5, so two of the six sit and the other four
				// stand.
				s.sitting = i % 3 == 2;
				s.anim = p.AddComponent<Animator>();
				// This is the same body the roster prefab gets, but it is added to the player
				// object itself rather than to a Model child.
				Body(p, out s.faceRend, out s.neckRend, out s.bodyRend, out s.uniManager);
				return s;
			});
			return side;
		}

		/// <summary>A field the scene file sets, by name: [SerializeField] ones, and the HUD's many labels.</summary>
		static void Set(object target, string field, object value)
		{
			// GetField returns null when no field has that name, and SetValue on that null throws
			// NullReferenceException. A value of the wrong type makes SetValue throw
			// ArgumentException.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}
	}
}
