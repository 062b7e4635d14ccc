/*
 * Each test builds a few GameObjects with one script and the components it reaches for, plays 0.02
 * s frames through Engine.Frame, and checks positions, angles, material values or which objects
 * are still in Engine.scene. The engine's state is static, so the constructor's Reset clears
 * scene, pending destroys, started behaviours, time, input and resources before every test. The
 * fixed seed makes random values repeat. Prefabs registered with Resources.Add leave the scene, so
 * counts taken through Engine.scene see only the clones the scripts spawn. A script that loads by
 * a path the test never registered gets null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each script put on objects in a scene and played frame by frame, as the engine would.
public class SceneTests
{
	public SceneTests ()
	{
		Engine.Reset ();
		// Seed 1 fixes what Random.Range returns, so random sizes, spots and waits are the same on
		// every run.
		Random.seed = 1;
	}

	static GameObject Make (string name, Vector3 position = default, GameObject parent = null)
	{
		GameObject g = new GameObject (name);
		g.transform.position = position;
		g.transform.parent = parent?.transform;
		return g;
	}

	static GameObject Tagged (string tag, Vector3 position = default)
	{
		GameObject g = Make (tag, position);
		g.tag = tag;
		return g;
	}

	// A prefab: the script, and a child of the same name with the mesh it fades.
	static T Prefab<T> (string name, string path) where T : Component, new()
	{
		GameObject prefab = Make (name);
		Make (name, default, prefab).AddComponent<MeshRenderer> ();
		Resources.Add (path, prefab);
		return prefab.AddComponent<T> ();
	}

	/// <summary>
	/// Rounding keeps the count whole when seconds × 50 lands just off a whole number in float:
	/// 0.18 gives 9 frames and 0.1 gives 5.
	/// </summary>
	static void Play (float seconds)
	{
		for (int frame = 0; frame < System.MathF.Round (seconds * 50); frame++)
			Engine.Frame (0.02f);
	}

	/// <summary>
	/// The condition is checked before each frame, so a condition already true plays none. The
	/// assert fails if the frames run out first; the default is 500 frames, or 10 s.
	/// </summary>
	static void PlayUntil (System.Func<bool> done, int frames = 500)
	{
		for (int frame = 0; frame < frames && !done (); frame++)
			Engine.Frame (0.02f);
		Assert.True (done ());
	}

	static float Distance (Vector3 a, Vector3 b) => System.MathF.Sqrt (Vector3.Dot (a - b, a - b));
	static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.01f) => Assert.True (Distance (expected, actual) < tolerance, $"expected {expected}, got {actual}");
	/// <summary>
	/// Only objects in the scene count, so prefabs and destroyed objects are left out.
	/// </summary>
	static int Count<T> () => Engine.scene.Count (g => g.GetComponent<T> () != null);

	[Fact]
	public void AgentSendsItsNavMeshAgentToDest ()
	{
		GameObject agent = Make ("agent");
		NavMeshAgent navMeshAgent = agent.AddComponent<NavMeshAgent> ();
		agent.AddComponent<Agent> ().dest = Make ("dest", new Vector3 (1, 2, 3)).transform;
		// One frame sends Start and then Update, so the destination is set whichever of them does
		// it.
		Engine.Frame (0.02f);
		Assert.Equal (new Vector3 (1, 2, 3), navMeshAgent.destination);
	}

	[Fact]
	public void BoatFollowsTheCameraHeadingAndCoasts ()
	{
		Tagged ("MainCamera").transform.rotation = Quaternion.Euler (30, 90, 0);
		GameObject boat = Make ("boat");
		boat.transform.rotation = Quaternion.Euler (0, 90, 0);
		boat.AddComponent<BoatControl> ();
		ParticleSystem wake = Make ("wakeParticles", default, boat).AddComponent<ParticleSystem> ();
		ParticleSystem spray = Make ("sprayParticles", default, boat).AddComponent<ParticleSystem> ();
		Input.SetAxis ("Vertical", 0.5f);
		Engine.Frame (0.02f);
		// The camera looks down along +x; the boat goes level along +x at 1.5 for 0.02 s.
		Near (new Vector3 (0.03f, 0, 0), boat.transform.position, 0.0001f);
		Assert.Equal (7, wake.emissionRate, 0.001f);
		Assert.Equal (90, spray.emissionRate, 0.001f);
		Input.SetButton ("Jump", true);
		// With throttle and Jump held, 4 s (200 frames) brings the boat to 30 units a second, or
		// 0.6 along x per frame, which the next frame measures.
		Play (4);
		float x = boat.transform.position.x;
		Engine.Frame (0.02f);
		Assert.Equal (30 * 0.02f, boat.transform.position.x - x, 0.001f);
		Input.SetAxis ("Vertical", 0);
		x = boat.transform.position.x;
		Engine.Frame (0.02f);
		Assert.Equal (29.4f * 0.02f, boat.transform.position.x - x, 0.001f);
		Assert.Equal (2, wake.emissionRate);
	}

	[Fact]
	public void CloudCirclesTheCameraAtItsParentsHeight ()
	{
		// The three materials are distinct and sit at clouds2 to clouds4, so the final Contains
		// shows the mesh got one of those loaded from the paths.
		Material[] materials = { new Material (null), new Material (null), new Material (null) };
		for (int i = 0; i < 3; i++)
			Resources.Add ("Materials/clouds" + (i + 2), materials [i]);
		GameObject camera = Tagged ("MainCamera", new Vector3 (10, 5, 20));
		// The cloud's parent sits at height 50 and the camera at 5, so the y of 50 checked below
		// comes from the parent, not the camera.
		GameObject cloud = Make ("cloud", default, Make ("sky", new Vector3 (0, 50, 0)));
		cloud.AddComponent<CloudControl> ();
		MeshRenderer mesh = Make ("mesh", default, cloud).AddComponent<MeshRenderer> ();
		Play (0.1f);
		Vector3 toCamera = camera.transform.position - cloud.transform.position;
		// Distance in the ground plane only; the 45 of height between cloud and camera is left
		// out.
		Assert.InRange (Distance (new Vector3 (toCamera.x, 0, toCamera.z), Vector3.zero), 700, 800);
		Assert.Equal (50, cloud.transform.position.y);
		toCamera.Normalize ();
		// toCamera keeps its downward y of -45 before normalising, so the cloud faces the camera
		// itself, tipped down, not just its ground point.
		Near (toCamera, cloud.transform.forward, 0.0001f);
		Assert.Contains (mesh.sharedMaterial, materials);
	}

	[Fact]
	public void CloudGeneratorSpawnsItsCloudsWithItsFactors ()
	{
		GameObject cloud = Make ("cloud");
		cloud.AddComponent<CloudControl> ();
		// The same object is both registered at the path and set on the field, so either route
		// gives clones of the same object.
		Resources.Add ("Prefabs/cloud", cloud);
		CloudGenerator generator = Make ("clouds").AddComponent<CloudGenerator> ();
		generator.cloud = cloud;
		generator.nbClouds = 3;
		generator.scaleFactor = 2;
		generator.speedFactor = 4;
		Engine.Frame (0.02f);
		// All three clouds exist after the first frame, each a child of the generator.
		Assert.Equal (3, generator.transform.childCount);
		Assert.All (generator.GetComponentsInChildren<CloudControl> (), c => Assert.Equal ((2f, 4f), (c.scaleFactor, c.speedFactor)));
	}

	[Fact]
	public void ColorEffectPutsTheInspectorValuesOnItsMaterial ()
	{
		ColorEffect effect = Make ("Main Camera").AddComponent<ColorEffect> ();
		effect.colorTexture = new Texture ();
		effect.noiseTexture = new Texture ();
		effect.colorPower = 0.3f;
		effect.noisePower = 0.7f;
		effect.color = new Color (1, 0.5f, 0, 1);
		Engine.Frame (0.02f);
		// effect.material is made on first use from the effect's shader, which is null here, and
		// the script's values are read back from it.
		Material material = effect.material;
		Assert.Same (effect.colorTexture, material.GetTexture ("_ColorTex"));
		Assert.Same (effect.noiseTexture, material.GetTexture ("_NoiseTex"));
		// The test never sets _SampleDistance, so its 1 comes from the script.
		Assert.Equal ((0.3f, 0.7f, 1f), (material.GetFloat ("_ColorPower"), material.GetFloat ("_NoisePower"), material.GetFloat ("_SampleDistance")));
		Assert.Equal (effect.color, material.GetColor ("_Color"));
	}

	static DayManager Day ()
	{
		Tagged ("MainCamera", new Vector3 (3, 10, 4));
		Resources.Add ("Materials/skybox", new Material (null));
		DayManager day = Make ("DayManager").AddComponent<DayManager> ();
		day.period = 100;
		Make ("sun", default, day.gameObject).AddComponent<Light> ();
		Make ("moon", default, day.gameObject).AddComponent<Light> ();
		return day;
	}

	[Fact]
	public void DayManagerTurnsTheSunAndMoonRoundTheCamera ()
	{
		DayManager day = Day ();
		// With period 100, the 1 s frame moves normalizedTime on by 1/100, from 0.49 to 0.5.
		day.normalizedTime = 0.49f;
		Engine.Frame (1);
		Assert.Equal (0.5f, day.normalizedTime, 0.0001f);
		// Half a cycle on, the sun is straight above the camera's ground point and the moon below.
		Near (new Vector3 (3, 700, 4), day.transform.Find ("sun").position, 0.1f);
		Near (new Vector3 (3, -700, 4), day.transform.Find ("moon").position, 0.1f);
	}

	/// <summary>
	/// Each row starts 0.01 before its checked time, which is one 1 s frame at period 100; the last
	/// row wraps from 0.995 past 1 to 0.005. Sun intensity is 1 − blend and moon intensity is blend
	/// × 0.5, so at 0.2 a blend of 0.75 gives sun 0.25 and moon 0.375.
	/// </summary>
	[Theory]
	[InlineData (0.09f, 0.1f, 1f)]
	[InlineData (0.19f, 0.2f, 0.75f)]
	[InlineData (0.49f, 0.5f, 0f)]
	[InlineData (0.69f, 0.7f, 0.25f)]
	[InlineData (0.89f, 0.9f, 1f)]
	[InlineData (0.995f, 0.005f, 1f)]
	public void DayManagerBlendsTheSkyAndLightsInEachWindow (float start, float time, float blend)
	{
		DayManager day = Day ();
		day.normalizedTime = start;
		Engine.Frame (1);
		Assert.Equal (time, day.normalizedTime, 0.0001f);
		Assert.Equal (blend, RenderSettings.skybox.GetFloat ("_Blend"), 0.001f);
		Assert.Equal (1 - blend, day.transform.Find ("sun").GetComponent<Light> ().intensity, 0.001f);
		Assert.Equal (blend * 0.5f, day.transform.Find ("moon").GetComponent<Light> ().intensity, 0.001f);
	}

	[Fact]
	public void FreeCameraFliesAndTurnsWithoutRoll ()
	{
		GameObject camera = Make ("camera");
		camera.AddComponent<FreeCameraControl> ();
		Input.SetAxis ("Vertical", 1);
		Input.SetAxis ("Mouse X", 1);
		Input.SetAxis ("Mouse Y", 1);
		// One 0.1 s frame at full Vertical moves it 2 along z, which is 20 units a second.
		Engine.Frame (0.1f);
		Near (new Vector3 (0, 0, 2), camera.transform.position, 0.0001f);
		// 0.18 s is 9 more frames, ten in all. The 0.1 s frame turned it as far as each 0.02 s
		// frame does, so the turn is per frame, not per second.
		Play (0.18f);
		// Ten frames of 2 degrees: pitched up 20 and turned right 20, its right still level.
		Assert.Equal (340, camera.transform.eulerAngles.x, 0.01f);
		Assert.Equal (20, camera.transform.eulerAngles.y, 0.01f);
		Assert.Equal (0, camera.transform.right.y, 0.0001f);
	}

	[Fact]
	public void GrassTuftPlaysItsWindClipAtHalfSpeedAndTakesARandomSize ()
	{
		GameObject tuft = Make ("tuft");
		tuft.AddComponent<GrassTuftControl> ();
		Animation anim = Make ("mesh", default, tuft).AddComponent<Animation> ();
		Engine.Frame (0.02f);
		Assert.Equal (0.5f, anim ["grassTuft_001_wind_1_250"].speed);
		Vector3 scale = tuft.transform.localScale;
		// One random factor between 0.5 and 1.5 sets all three axes, so the tuft grows evenly.
		Assert.InRange (scale.x, 0.5f, 1.5f);
		Assert.Equal (new Vector3 (scale.x, scale.x, scale.x), scale);
	}

	[Fact]
	public void KoiSwimsUnderTheSurfaceAndJumpsOnFire1 ()
	{
		// A 5 s delay keeps the first ripple in the scene until the second one is counted.
		Prefab<RippleControl> ("waterRipples", "Prefabs/Effects/waterRipples").delay = 5;
		Prefab<SplashControl> ("waterSplash", "Prefabs/Effects/waterSplash");
		GameObject koi = Make ("koi", new Vector3 (0, -3, 0));
		KoiControl control = koi.AddComponent<KoiControl> ();
		control.targetTransform = Make ("target", new Vector3 (30, 0, 30)).transform;
		control.radius = 0;
		koi.AddComponent<Animation> ();
		koi.AddComponent<SkinnedMeshRenderer> ();
		AudioSource audio = koi.AddComponent<AudioSource> ();

		// Swimming, the top of its unit-cube mesh is at the surface, and it turns toward the target.
		Play (3);
		Assert.Equal (-0.5f, koi.transform.position.y);
		Vector3 toTarget = control.targetTransform.position - koi.transform.position;
		toTarget.y = 0;
		toTarget.Normalize ();
		// A dot of 0.95 or more puts its heading within about 18 degrees of the target's ground
		// direction.
		Assert.InRange (Vector3.Dot (koi.transform.forward, toTarget), 0.95f, 1);

		// Fire1: it rises out, with ripples where it breaks the surface...
		Input.SetButton ("Fire1", true);
		PlayUntil (() => koi.transform.position.y > 0);
		Assert.Equal (1, Count<RippleControl> ());
		Input.SetButton ("Fire1", false);
		// ...and ripples, a splash and its sound where it falls back in.
		PlayUntil (() => koi.transform.position.y < 0);
		Assert.Equal ((2, 1), (Count<RippleControl> (), Count<SplashControl> ()));
		// AudioSource here counts as playing for 1 s after Play, so the sound started at the
		// splash.
		Assert.True (audio.isPlaying);
		Play (1);
		Assert.Equal (-0.5f, koi.transform.position.y);
	}

	static GameObject ThirdPersonCamera (out GameManager game, out MainCharacterControl player)
	{
		// The three objects are set apart only by their tags; the camera is given no reference to
		// any of them.
		Tagged ("ControlManager").AddComponent<ControlManager> ();
		game = Tagged ("GameManager").AddComponent<GameManager> ();
		player = Tagged ("Player").AddComponent<MainCharacterControl> ();
		GameObject camera = Make ("camera");
		camera.AddComponent<MouseCameraControl> ();
		return camera;
	}

	[Fact]
	public void MouseCameraFollowsThePlayerAndTurnsOnlyWhileRunning ()
	{
		GameObject camera = ThirdPersonCamera (out GameManager game, out _);
		Play (2);
		// With the player at the origin, the camera settles 3 behind it at height 1.5, looking
		// along +z.
		Near (new Vector3 (0, 1.5f, -3), camera.transform.position);
		Near (Vector3.forward, camera.transform.forward);

		game.state = GameManager.State.Paused;
		Input.SetAxis ("Mouse X", 1);
		Play (1);
		Near (new Vector3 (0, 1.5f, -3), camera.transform.position);

		game.state = GameManager.State.Running;
		// This one running frame with Mouse X still at 1 gives the 6-degree turn checked after the
		// pitch moves.
		Engine.Frame (0.02f);
		Input.SetAxis ("Mouse X", 0);
		// Negative Mouse Y pitches down to 80. Positive Mouse Y then pitches up to the -20 limit,
		// which reads as 340.
		Input.SetAxis ("Mouse Y", -5);
		Play (2);
		// One frame turned it 6 degrees; its pitch is held at 80, then at -20.
		Assert.Equal ((80, 6), (System.MathF.Round (camera.transform.eulerAngles.x, 2), System.MathF.Round (camera.transform.eulerAngles.y, 2)));
		Assert.Equal (3, Distance (new Vector3 (0, 1.5f, 0), camera.transform.position), 0.01f);
		Input.SetAxis ("Mouse Y", 5);
		Play (2);
		Assert.Equal (340, camera.transform.eulerAngles.x, 0.01f);
	}

	[Fact]
	public void MouseCameraTakesTheClimbYawFromThePlayerAndKeepsItAfter ()
	{
		GameObject camera = ThirdPersonCamera (out _, out MainCharacterControl player);
		Play (1);
		player.transform.rotation = Quaternion.Euler (0, 90, 0);
		player.state = MainCharacterControl.State.Climb;
		Play (2);
		Assert.Equal (90, camera.transform.eulerAngles.y, 0.01f);
		// Climbing, its yaw is held within 80 of the player's.
		Input.SetAxis ("Mouse X", 1);
		Play (1);
		Input.SetAxis ("Mouse X", 0);
		Play (2);
		// At 6 degrees a frame, a second of Mouse X would turn it 300 degrees, so 170 is the
		// limit: the player's 90 plus 80.
		Assert.Equal (170, camera.transform.eulerAngles.y, 0.01f);
		player.state = MainCharacterControl.State.Walk;
		Play (2);
		Assert.Equal (170, camera.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void MouseCameraStaysInFrontOfACollider ()
	{
		GameObject camera = ThirdPersonCamera (out _, out _);
		GameObject wall = Make ("wall", new Vector3 (0, 1.5f, -2));
		// The box spans x -1 to 1, y 0.5 to 2.5 and z -2.1 to -1.9. That puts it across the line
		// from the look point (0, 1.5, 0) back to the free spot (0, 1.5, -3).
		wall.transform.localScale = new Vector3 (2, 2, 0.2f);
		wall.AddComponent<Collider> ();
		Play (2);
		// The wall's face is at z = -1.9; the camera stays 0.15 in front of it.
		Near (new Vector3 (0, 1.5f, -1.75f), camera.transform.position);
		// Layer 9 is not seen by the ray.
		wall.layer = 9;
		Play (2);
		Near (new Vector3 (0, 1.5f, -3), camera.transform.position);
	}

	[Fact]
	public void OrbitCameraTurnsZoomsAndStaysInFrontOfACollider ()
	{
		Tagged ("ControlManager").AddComponent<ControlManager> ();
		GameObject camera = Make ("camera");
		camera.AddComponent<OrbitCameraControl> ().target = Make ("boat").transform;
		GameObject wall = Make ("wall", new Vector3 (0, 1.5f, -2));
		wall.transform.localScale = new Vector3 (2, 2, 0.2f);
		wall.AddComponent<Collider> ();
		Vector3 lookAt = new Vector3 (0, 1.5f, 0);
		Engine.Frame (0.02f);
		// A single frame already puts the camera against the wall, so the orbit camera reaches its
		// place in one frame.
		Near (new Vector3 (0, 1.5f, -1.75f), camera.transform.position);

		wall.layer = 9;
		Input.SetAxis ("Mouse X", 1);
		Engine.Frame (0.02f);
		Assert.Equal (6, camera.transform.eulerAngles.y, 0.01f);
		// Unblocked, the orbit distance is 5, against 3 for the mouse camera.
		Assert.Equal (5, Distance (lookAt, camera.transform.position), 0.001f);

		Input.SetAxis ("Mouse X", 0);
		Input.SetAxis ("Mouse Y", -20);
		Input.SetAxis ("Mouse ScrollWheel", 1);
		Engine.Frame (0.02f);
		Assert.Equal (80, camera.transform.eulerAngles.x, 0.01f);
		Assert.Equal (0.5f, Distance (lookAt, camera.transform.position), 0.001f);
	}

	[Fact]
	public void PlaneFollowsTheCameraAtItsOwnHeight ()
	{
		Tagged ("MainCamera", new Vector3 (5, 10, 7));
		GameObject plane = Make ("water", new Vector3 (0, -1, 0));
		plane.AddComponent<PlaneFollow> ();
		Engine.Frame (0.02f);
		Assert.Equal (new Vector3 (5, -1, 7), plane.transform.position);
	}

	[Fact]
	public void RandomSoundPlaysNowAndThenPannedAndSoft ()
	{
		AudioSource audio = Make ("sea").AddComponent<AudioSource> ();
		audio.gameObject.AddComponent<RandomSoundPlay> ();
		// Up to 10000 frames, 200 s, are allowed before the first sound.
		PlayUntil (() => audio.isPlaying, 10000);
		Assert.InRange (audio.pan, -1, 1);
		Assert.InRange (audio.volume, 0, 0.2f);
	}

	[Fact]
	public void RippleGrowsFadesAndGoesAfterItsDelay ()
	{
		RippleControl ripple = Make ("ripple").AddComponent<RippleControl> ();
		ripple.delay = 1;
		MeshRenderer mesh = Make ("waterRipples", default, ripple.gameObject).AddComponent<MeshRenderer> ();
		Play (0.5f);
		Assert.Equal (0.5f, mesh.material.color.a, 0.001f);
		Assert.Equal (1, ripple.transform.localScale.x, 0.001f);
		Play (0.4f);
		Assert.Contains (ripple.gameObject, Engine.scene);
		// Destroy takes effect at the end of the frame that reaches its deadline, so the object is
		// still there at 0.9 s and gone by 1.1 s.
		Play (0.2f);
		Assert.DoesNotContain (ripple.gameObject, Engine.scene);
	}

	[Fact]
	public void SeagullWandersRoundItsSpawnPointNoLowerThanOne ()
	{
		GameObject seagull = Make ("seagull", new Vector3 (0, -5, 0));
		SeagullControl control = seagull.AddComponent<SeagullControl> ();
		control.radius = 0;
		control.radiusY = 0;
		seagull.AddComponent<AudioSource> ();
		Animation anim = Make ("mesh", default, seagull).AddComponent<Animation> ();
		bool flownOrGlided = false;
		// 1000 frames, or 20 s, for it to take off and settle.
		for (int frame = 0; frame < 1000; frame++) {
			Engine.Frame (0.02f);
			flownOrGlided |= anim.IsPlaying ("seagull_001_fly_1_60") || anim.IsPlaying ("seagull_002_glide_1_150");
		}
		Assert.True (flownOrGlided);
		// Its spawn point is below 1, so it climbs to 1 and circles there.
		Vector3 position = seagull.transform.position;
		Assert.InRange (position.y, 0, 2);
		Assert.InRange (Distance (new Vector3 (position.x, 1, position.z), new Vector3 (0, 1, 0)), 0, 10);
		Engine.Frame (0.02f);
		// One 0.02 s frame moves it 0.12 to 0.14, a speed of 6 to 7 units a second.
		Assert.InRange (Distance (position, seagull.transform.position), 6 * 0.02f, 7 * 0.02f);
	}

	[Fact]
	public void SimpleRotateTurnsAboutYAtItsSpeedAndKeepsItsTilt ()
	{
		SimpleRotate rotate = Make ("rotor").AddComponent<SimpleRotate> ();
		rotate.transform.rotation = Quaternion.Euler (30, 0, 20);
		rotate.speed = 10;
		Engine.Frame (0.02f);
		// Yaw is read after the first frame, so the 50 frames of Play (1) at 10 degrees a second
		// add exactly 10; % 360 covers a wrap past 360.
		float yaw = rotate.transform.eulerAngles.y;
		Play (1);
		Assert.Equal ((yaw + 10) % 360, rotate.transform.eulerAngles.y, 0.01f);
		// Pitch 30 and roll 20 both survive, which shows the turn is about the world y axis.
		Assert.Equal (30, rotate.transform.eulerAngles.x, 0.01f);
		Assert.Equal (20, rotate.transform.eulerAngles.z, 0.01f);
	}

	[Fact]
	public void SplashArcsFadesAndGoes ()
	{
		SplashControl splash = Make ("splash").AddComponent<SplashControl> ();
		MeshRenderer mesh = Make ("waterSplash", default, splash.gameObject).AddComponent<MeshRenderer> ();
		// A launch speed of 4 under gravity 9.81 stays up 2 × 4 / 9.81 ≈ 0.815 s and peaks at 4² /
		// (2 × 9.81) ≈ 0.815.
		float flight = 2 * 4 / 9.81f, maxHeight = 16 / 19.62f;
		Engine.Frame (0.02f);
		// The first frame only starts the splash; its half-way point comes flight / 2 after it.
		Engine.Frame (flight / 2);
		// Half way through its flight: at the top of its arc, alpha 1 - 1.2 × 0.5.
		Near (new Vector3 (0.5f * maxHeight * 0.75f + 0.1f, maxHeight, 1), splash.transform.localScale, 0.001f);
		Assert.Equal (0.4f, mesh.material.color.a, 0.001f);
		Engine.Frame (flight / 2 + 0.9f);
		Assert.Contains (splash.gameObject, Engine.scene);
		Engine.Frame (0.2f);
		Assert.DoesNotContain (splash.gameObject, Engine.scene);
	}

	[Fact]
	public void SunTurnsOnceAboutXEachPeriod ()
	{
		SunControl sun = Make ("sun").AddComponent<SunControl> ();
		sun.period = 8;
		Play (1);
		// A period of 8 s is 45 degrees a second, so 50 frames turn it 45.
		Assert.Equal (45, sun.transform.eulerAngles.x, 0.01f);
	}

	[Fact]
	public void TestSwapsPlaneChildrenForTheGroundPrefabAndPouetLogs ()
	{
		GameObject ground = Make ("ground");
		Make ("Plane_1", new Vector3 (1, 0, 0), ground);
		Make ("Plane_2", new Vector3 (2, 0, 3), ground);
		Make ("Spike_1", new Vector3 (3, 0, 0), ground);
		// Registering the prefab takes it out of the scene, so only the clones, which Instantiate
		// names sol1(Clone), match below.
		Resources.Add ("Prefabs/sol1", Make ("sol1"));
		Test test = ground.AddComponent<Test> ();
		Engine.Frame (0.02f);
		// Each Plane_ child gets a clone at its position, in child order, and the Spike_ child
		// stays on as the only child.
		Assert.Equal (new [] { new Vector3 (1, 0, 0), new Vector3 (2, 0, 3) }, Engine.scene.Where (g => g.name == "sol1(Clone)").Select (g => g.transform.position));
		Assert.Equal ("Spike_1", Assert.Single (ground.transform.Cast<Transform> ()).name);

		System.IO.TextWriter output = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter ();
		// Debug.Log writes to Console here, so swapping Console.Out around the call captures the
		// line. Putting it back before the assert restores the runner's output.
		System.Console.SetOut (log);
		test.Pouet ();
		System.Console.SetOut (output);
		Assert.Equal ("Yeah! Event Cree", log.ToString ().Trim ());
	}

	[Fact]
	public void TrackTransformLooksAtItsTargetAndDriftsAlongX ()
	{
		TrackTransform tracker = Make ("tracker").AddComponent<TrackTransform> ();
		tracker.target = Make ("target", new Vector3 (0, 0, 10)).transform;
		Engine.Frame (0.02f);
		float step = tracker.transform.position.x;
		Assert.InRange (step, 0.02f, 0.06f);
		Near (Vector3.forward, tracker.transform.forward, 0.0001f);
		Play (0.18f);
		// The same step each frame; it faced the target from where it stood before the last one.
		Assert.Equal (10 * step, tracker.transform.position.x, 0.0001f);
		// Before the last step it stood at x = 9 × step, so the direction to (0, 0, 10) was (-9 ×
		// step, 0, 10): it turns, then moves.
		Vector3 facing = new Vector3 (-9 * step, 0, 10);
		facing.Normalize ();
		Near (facing, tracker.transform.forward, 0.0001f);
	}

	[Fact]
	public void WindCurlGeneratorSpawnsCurlsInItsBoxUpToMaxCurls ()
	{
		GameObject curl = Make ("curl");
		Make ("curlMesh", default, curl).AddComponent<Animation> ();
		Resources.Add ("Prefabs/windCurl", curl);
		WindCurlGenerator generator = Make ("wind", new Vector3 (10, 5, 0)).AddComponent<WindCurlGenerator> ();
		// The offsets checked below reach the full localScale on each side, ±2, ±1 and ±3, not
		// half of it.
		generator.transform.localScale = new Vector3 (2, 1, 3);
		generator.windCurl = curl;
		generator.period = 0.1f;
		generator.maxCurls = 5;
		PlayUntil (() => generator.transform.childCount > 0);
		Transform first = Assert.Single (generator.transform.Cast<Transform> ());
		Vector3 offset = first.position - generator.transform.position;
		Assert.True (Mathf.Abs (offset.x) <= 2 && Mathf.Abs (offset.y) <= 1 && Mathf.Abs (offset.z) <= 3, $"{offset} is out of the box");
		Animation anim = first.GetComponentInChildren<Animation> ();
		Assert.Contains (new [] { "windCurl1", "windCurl2", "windCurl3" }, clip => anim.IsPlaying (clip));
		// Counting by name sees only the spawned roots, since Instantiate adds (Clone) to the root
		// alone. 5 s is far more than five periods of 0.1 s, so the count of 5 is the maxCurls
		// cap.
		Play (5);
		Assert.Equal (5, Engine.scene.Count (g => g.name == "curl(Clone)"));
	}
}
