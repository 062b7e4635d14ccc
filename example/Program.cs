// The host's part: builds the water scene from the scripts, as a Unity scene holds them, and plays it.
// Usage: dotnet run --project example [seconds]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The first argument is parsed with the invariant culture, so "2.5" means two and a half seconds
// in any locale. float.Parse throws on text that is not a number. With no argument the scene plays
// 10 seconds.
float seconds = args.Length > 0 ? float.Parse (args [0], CultureInfo.InvariantCulture) : 10;

// Transform here keeps world values, so a child keeps the position given here rather than an
// offset from its parent.
GameObject Make (string name, Vector3 position, GameObject parent = null)
{
	GameObject g = new GameObject (name);
	g.transform.position = position;
	g.transform.parent = parent?.transform;
	return g;
}

// Assets the scripts load; art is blank placeholders.
Resources.Add ("Materials/skybox", new Material (null));
for (int i = 2; i <= 4; i++)
	Resources.Add ("Materials/clouds" + i, new Material (null) { name = "clouds" + i });
GameObject ripples = Make ("waterRipples", Vector3.zero);
ripples.AddComponent<RippleControl> ().delay = 2;
Make ("waterRipples", Vector3.zero, ripples).AddComponent<MeshRenderer> ();
Resources.Add ("Prefabs/Effects/waterRipples", ripples);
GameObject splash = Make ("waterSplash", Vector3.zero);
splash.AddComponent<SplashControl> ();
Make ("waterSplash", Vector3.zero, splash).AddComponent<MeshRenderer> ();
Resources.Add ("Prefabs/Effects/waterSplash", splash);
GameObject cloud = Make ("cloud", Vector3.zero);
cloud.AddComponent<CloudControl> ();
Make ("cloudMesh", Vector3.zero, cloud).AddComponent<MeshRenderer> ();
Resources.Add ("Prefabs/cloud", cloud);

// The scene.
GameObject boat = Make ("boat", Vector3.zero);
boat.AddComponent<BoatControl> ();
Make ("wakeParticles", Vector3.zero, boat).AddComponent<ParticleSystem> ();
Make ("sprayParticles", Vector3.zero, boat).AddComponent<ParticleSystem> ();

GameObject camera = Make ("Main Camera", Vector3.zero);
camera.tag = "MainCamera";
camera.AddComponent<OrbitCameraControl> ().target = boat.transform;
camera.AddComponent<ColorEffect> ();
Make ("ControlManager", Vector3.zero).AddComponent<ControlManager> ().gameObject.tag = "ControlManager";

DayManager day = Make ("DayManager", Vector3.zero).AddComponent<DayManager> ();
// At period 100 a 1 s frame moves normalizedTime on by 0.01, so the period is seconds per cycle:
// here 20 s, and the printed day value moves on 0.05 a second.
day.period = 20;
Light sun = Make ("sun", Vector3.zero, day.gameObject).AddComponent<Light> ();
Light moon = Make ("moon", Vector3.zero, day.gameObject).AddComponent<Light> ();

GameObject koi = Make ("koi", new Vector3 (5, -1, 5));
koi.AddComponent<KoiControl> ().targetTransform = Make ("koiTarget", new Vector3 (5, 0, 5)).transform;
koi.AddComponent<Animation> ();
koi.AddComponent<SkinnedMeshRenderer> ();
koi.AddComponent<AudioSource> ();

GameObject seagull = Make ("seagull", new Vector3 (0, 10, 0));
seagull.AddComponent<SeagullControl> ();
seagull.AddComponent<AudioSource> ();
Make ("seagullMesh", new Vector3 (0, 10, 0), seagull).AddComponent<Animation> ();

CloudGenerator clouds = Make ("clouds", new Vector3 (0, 100, 0)).AddComponent<CloudGenerator> ();
clouds.cloud = cloud;
clouds.nbClouds = 20;
Make ("water", new Vector3 (0, -0.1f, 0)).AddComponent<PlaneFollow> ();

// Play, holding Vertical, and print one line a second.
Input.SetAxis ("Vertical", 1);
int framesPerSecond = 50;
// 50 frames of 0.02 s make a second, and frame % 50 == 0 prints once a second: 10 seconds gives
// 500 frames and ten lines, while 2.5 seconds runs 125 frames and prints twice.
for (int frame = 1; frame <= seconds * framesPerSecond; frame++) {
	Engine.Frame (1f / framesPerSecond);
	if (frame % framesPerSecond != 0)
		continue;
	// Distance in the ground plane only, ignoring the clouds' height above the camera.
	float[] cloudDistances = clouds.GetComponentsInChildren<CloudControl> ().Select (c => {
		Vector3 d = c.transform.position - camera.transform.position;
		return MathF.Sqrt (d.x * d.x + d.z * d.z);
	}).ToArray ();
	// DefaultIfEmpty makes min and max 0 when there are no clouds, where Min and Max would throw.
	// Ripples are counted in the scene, so the prefab, which has left it, is not counted.
	Console.WriteLine ($"{Time.time,5:F1}s  day {day.normalizedTime:F2} blend {RenderSettings.skybox.GetFloat ("_Blend"):F2} sun {sun.intensity:F2} moon {moon.intensity:F2}"
		+ $"  boat {boat.transform.position}  koi y {koi.transform.position.y:F2}  seagull {seagull.transform.position}"
		+ $"  clouds {cloudDistances.Length} at {cloudDistances.DefaultIfEmpty ().Min ():F0}-{cloudDistances.DefaultIfEmpty ().Max ():F0}"
		+ $"  ripples {Engine.scene.Count (g => g.GetComponent<RippleControl> () != null)}");
}
