/*
 * Builds one level's game objects in code, wires them into the drill, the camera UI and the
 * privacy policy handler, and then drives them in fixed steps. The constructor must run first,
 * since it makes the new scene and resets the static input flags. Play advances the engine one
 * step at a time and, when given a rock, sends the drill a trigger-stay message with that rock's
 * collider after each step; Leave sends a single trigger-exit.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

// One drilling level built as its scene would hold it, and the physics steps that play it.
public class Level {

	public const float Step = 0.02f;
	public Pingpong drill;
	public GameObject[] rocks;
	public lookatslicer arrow;
	public PrivacyPolicyHandler privacy;

	public Level ()
	{
		Engine.NewScene ();
		// Static flags outlive a level, so they are cleared here before each new one.
		VehicleStandardInput.Drilling = VehicleStandardInput.Cutter = false;
		GameObject camera = new GameObject ("MainCamera");
		camera.AddComponent<CameraFilterPack_FX_EarthQuake> ().enabled = false;

		drill = new GameObject ("Drill").AddComponent<Pingpong> ();
		drill.a = Place ("A", 0, 0);
		drill.b = Place ("B", 0, 2);
		drill.speed = 1;
		// Two targets tagged destination, at (10, 0, 0) and (0, 0, -10).
		drill.destinations = new[] { Place ("Destination", 10, 0, "destination").gameObject, Place ("Destination", 0, -10, "destination").gameObject };
		drill.maxReachCount = 2;
		drill.pickUpImg = new GameObject ("Meter") { activeSelf = false }.AddComponent<Image> ();
		drill.Particles = Emitter ("Particles");
		drill.InsideStoneP = Emitter ("InsideStoneP");
		drill.FireParticles = new GameObject ("FireParticles");
		drill.FireParticles.AddComponent<ParticleSystem> ().enableEmission = false;
		drill.DummyStone = new GameObject ("DummyStone") { activeSelf = false };
		drill.DummyStone.AddComponent<MeshRenderer> ();
		drill.DummyStone.AddComponent<ExplodeMesh> ();
		rocks = new[] { Rock (), Rock () };
		arrow = new GameObject ("Arrow").AddComponent<lookatslicer> ();
		// The meter and the arrow become the level UI that ClearUI deactivates.
		camera.AddComponent<GameSetup> ().levelUI = new[] { drill.pickUpImg.gameObject, arrow.gameObject };

		privacy = new GameObject ("PrivacyPolicy").AddComponent<PrivacyPolicyHandler> ();
		privacy._privacyPolicyButton = new GameObject ("PrivacyPolicyButton");
		privacy._privacyPolicyLink = new GameObject ("PrivacyPolicyLink") { activeSelf = false };
		privacy._privacyPolicyPanel = new GameObject ("PrivacyPolicyPanel") { activeSelf = false };
		privacy._privacyPolicyCloseButton = new GameObject ("PrivacyPolicyCloseButton");
	}

	// Plays the given time, the drill touching the given rock meanwhile.
	public void Play (float seconds, GameObject touching = null)
	{
		// Starting at half a step keeps float drift from adding or dropping a step: for 0.5 s, t
		// runs 0.01, 0.03 and on up to 0.49, giving exactly 25 steps of 0.02.
		for (float t = Step / 2; t < seconds; t += Step) {
			Engine.Step (Step);
			if (touching) {
				drill.gameObject.SendMessage ("OnTriggerStay", touching.GetComponent<Collider> ());
			}
		}
	}

	public void Leave (GameObject rock)
	{
		drill.gameObject.SendMessage ("OnTriggerExit", rock.GetComponent<Collider> ());
	}

	static Transform Place (string name, float x, float z, string tag = null)
	{
		// Every placed point lies at height 0.
		return new GameObject (name) { tag = tag, transform = { position = new Vector3 (x, 0, z) } }.transform;
	}

	static GameObject Emitter (string name)
	{
		GameObject emitter = new GameObject (name);
		emitter.AddComponent<ParticleSystem> ();
		// A second emitter is parented under the first, giving it one child system.
		new GameObject (name + "Child").AddComponent<ParticleSystem> ().transform.parent = emitter.transform;
		return emitter;
	}

	static GameObject Rock ()
	{
		GameObject rock = new GameObject ("Rock");
		rock.AddComponent<Collider> ();
		rock.AddComponent<TweenScale> ().enabled = false;
		return rock;
	}
}
