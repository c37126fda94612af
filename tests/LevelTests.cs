/*
 * Exercises the drill level through xUnit facts. Each fact builds a fresh Level, sets static input
 * flags such as VehicleStandardInput.Drilling or Cutter, and advances time with Play, optionally
 * naming the object being touched. It then checks positions, rotations, flags or an eight-digit
 * effects string. The input flags, Pingpong's counters, GameSetup.isLevelFinish and the redirected
 * console are all static and shared, so the assembly attribute turns off parallel test runs to
 * keep one fact from seeing another's state.
 */
using System;
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LevelTests {

	[Fact]
	public void DrillMovesBetweenAAndBOnlyWhileDrilling ()
	{
		Level level = new Level ();
		level.Play (0.5f);
		Assert.Equal (0, level.drill.transform.position.z);
		VehicleStandardInput.Drilling = true;
		level.Play (0.5f);
		// The expected values fit Mathf.PingPong of twice Time.time with length 2: after 1 s, 2 −
		// |2 − 2| = 2, and after 1.24 s, 2 − |2.48 − 2| = 1.52.
		Assert.Equal (2, level.drill.transform.position.z, 2);
		level.Play (0.24f);
		Assert.Equal (1.52, level.drill.transform.position.z, 2);
	}

	[Fact]
	public void CutterTurnsTheDrillAboutZBySpeedTimes5EachFrame ()
	{
		Level level = new Level ();
		VehicleStandardInput.Cutter = true;
		level.Play (3 * Level.Step);
		// 15 degrees about z: sin (7.5 degrees).
		Assert.Equal (0.1305, level.drill.transform.rotation.z, 4);
	}

	// The meter, the drill's particles and their children, the fire, the earthquake and the rock's
	// tween: 1 where shown or on.
	static string Effects (Level level, GameObject rock) => string.Concat (
		new[] { level.drill.Particles, level.drill.InsideStoneP }.SelectMany (p => p.transform.Cast<Transform> ().Prepend (p.transform))
			.Select (t => t.GetComponent<ParticleSystem> ().enableEmission).Prepend (level.drill.pickUpImg.gameObject.activeSelf)
			.Append (level.drill.FireParticles.GetComponent<ParticleSystem> ().enableEmission)
			.Append (GameObject.Find ("MainCamera").GetComponent<CameraFilterPack_FX_EarthQuake> ().enabled)
			.Append (rock.GetComponent<TweenScale> ().enabled)
			.Select (on => on ? 1 : 0));

	[Fact]
	public void DrillingARockFillsTheMeterThenShattersTheRock ()
	{
		Level level = new Level ();
		Pingpong drill = level.drill;
		GameObject rock = level.rocks[0];
		GameObject wall = new GameObject ("Wall").AddComponent<Collider> ().gameObject;
		StringWriter log = new StringWriter ();
		// Debug.Log in the stub writes to the console, so redirecting the console lets the shatter
		// message be checked later.
		Console.SetOut (log);

		// Without an input flag, touching does nothing.
		level.Play (1, rock);
		Assert.Equal ("00000000", Effects (level, rock));

		VehicleStandardInput.Drilling = true;
		level.Play (1, rock);
		Assert.Equal ("11111111", Effects (level, rock));

		// Touching anything else hides the meter and stops the emission.
		level.Play (Level.Step, wall);
		// The digits run meter, then the drill's particle systems with their children (five in
		// all), then fire, earthquake and tween; here the first six drop and the last three stay
		// on.
		Assert.Equal ("00000111", Effects (level, rock));

		// Full after 20 s of contact: the emission and the tween stop and the meter is back at 0;
		// 0.5 s later the rock shatters.
		level.Play (19.2f, rock);
		Assert.Equal (0, drill.pickUpImg.fillAmount);
		Assert.Equal ("10000110", Effects (level, rock));
		level.Play (0.5f, rock);
		Assert.Equal ("00000110", Effects (level, rock));
		Assert.False (rock.activeSelf || drill.DummyStone.GetComponent<MeshRenderer> ().enabled);
		Assert.True (drill.DummyStone.activeSelf);
		Assert.Contains ("DummyStone: mesh divided", log.ToString ());
		Assert.Equal (1, Pingpong.reachCount);
		Assert.False (VehicleStandardInput.Drilling);
	}

	[Fact]
	public void LeavingARockSwitchesItsEffectsOff ()
	{
		Level level = new Level ();
		VehicleStandardInput.Cutter = true;
		level.Play (1, level.rocks[0]);
		level.Leave (level.rocks[0]);
		Assert.Equal ("00000000", Effects (level, level.rocks[0]));
	}

	[Fact]
	public void ArrowLooksAtTheShownDestinationUntilTheLevelIsReached ()
	{
		Level level = new Level ();
		level.Play (Level.Step);
		// Through the stub's LookAt, 0.707 is sin 45 degrees for a 90-degree yaw-only turn, a
		// destination on the +x side; a value of 1 means a yaw of 180 degrees, facing −z.
		Assert.Equal (0.707, level.arrow.transform.rotation.y, 3);
		Pingpong.reachCount = 1;
		level.Play (Level.Step);
		Assert.Equal (1, level.arrow.transform.rotation.y, 3);
		Pingpong.reachCount = 2;
		level.Play (2 * Level.Step);
		Assert.False (level.drill.destinations[1].activeSelf);
		Assert.Same (level.drill.destinations[1].transform, level.arrow.target);
	}

	[Fact]
	public void LevelFinishesOnceBothRocksAreShattered ()
	{
		Level level = new Level ();
		GameSetup.isLevelFinish = false;
		foreach (GameObject rock in level.rocks) {
			VehicleStandardInput.Drilling = true;
			// Each rock gets 21 s, which covers the 20 s fill plus the 0.5 s shatter delay.
			level.Play (21, rock);
		}
		Assert.True (Pingpong.isReached);
		Assert.False (level.arrow.gameObject.activeSelf);
		// The level must finish between 4.4 and 4.7 s after the second rock.
		level.Play (4.4f);
		Assert.False (GameSetup.isLevelFinish);
		level.Play (0.3f);
		Assert.True (GameSetup.isLevelFinish);
	}

	[Fact]
	public void PrivacyPolicyPanelOpensAndItsFlagClears2SecondsAfterClosing ()
	{
		Level level = new Level ();
		PrivacyPolicyHandler privacy = level.privacy;
		privacy.PrivacyPolicyButtonHandler ();
		Assert.True (privacy._privacyPolicyLink.activeSelf);
		privacy.PrivacyPolicyLinkHandler ();
		Assert.False (privacy._privacyPolicyLink.activeSelf || privacy._privacyPolicyButton.activeSelf);
		Assert.True (privacy._privacyPolicyPanel.activeSelf && PrivacyPolicyHandler.isPanelActive);
		privacy.PrivacyPolicyCloseButtonHandler ();
		Assert.True (privacy._privacyPolicyButton.activeSelf);
		Assert.False (privacy._privacyPolicyPanel.activeSelf);
		// The flag must still be set at 1.9 s and be clear by 2.1 s.
		level.Play (1.9f);
		Assert.True (PrivacyPolicyHandler.isPanelActive);
		level.Play (0.2f);
		Assert.False (PrivacyPolicyHandler.isPanelActive);
	}
}
