/*
 * Builds a level, turns drilling on and plays it: half a second free, five seconds on rock 1 and
 * then leaving it, drilling rock 1 again, then cutting rock 2 with the cutter on. It then presses
 * the privacy policy button, link and close button in that order, logging the drill, meter,
 * destination, UI and panel state after each stage.
 */
using System;
using EVP;
using UnityEngine;

// The start: plays one drilling level as Unity would play its scene, and prints what the scripts do.
Level level = new Level ();
Pingpong drill = level.drill;
PrivacyPolicyHandler privacy = level.privacy;

void Show (string what) => Debug.Log ($"{Time.time:F2}s {what}: drill {drill.transform.position} {drill.transform.rotation}, "
	+ $"meter shown {drill.pickUpImg.gameObject.activeSelf} {drill.pickUpImg.fillAmount:F2}, shattered {Pingpong.reachCount}, "
	+ $"destination {Array.FindIndex (drill.destinations, d => d.activeSelf)}, arrow {level.arrow.transform.rotation}, "
	+ $"UI cleared {!level.arrow.gameObject.activeSelf}, isLevelFinish {GameSetup.isLevelFinish}, privacy link "
	+ $"{privacy._privacyPolicyLink.activeSelf}, panel {privacy._privacyPolicyPanel.activeSelf}, isPanelActive {PrivacyPolicyHandler.isPanelActive}");

void Drill (GameObject rock, string what)
{
	// At most 8 rounds of 3 s, 24 s in all, ending early once the rock is deactivated.
	for (int i = 0; i < 8 && rock.activeSelf; i++) {
		level.Play (3, rock);
		Show (what);
	}
}

VehicleStandardInput.Drilling = true;
level.Play (0.5f);
Show ("drilling");
level.Play (5, level.rocks[0]);
level.Leave (level.rocks[0]);
Show ("left rock 1");
Drill (level.rocks[0], "drilling rock 1");
VehicleStandardInput.Cutter = true;
Drill (level.rocks[1], "cutting rock 2");
level.Play (5);
Show ("5 s later");
privacy.PrivacyPolicyButtonHandler ();
Show ("privacy policy button");
privacy.PrivacyPolicyLinkHandler ();
Show ("privacy policy link");
privacy.PrivacyPolicyCloseButtonHandler ();
Show ("close");
level.Play (2);
Show ("2 s later");
