using EVP;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {

	[Fact]
	public void DrillMovesBetweenAAndBOnlyWhileDrilling ()
	{
		Level level = new Level ();
		level.Play (0.5f);
		Assert.Equal (0, level.drill.transform.position.z);
		VehicleStandardInput.Drilling = true;
		level.Play (0.5f);
		Assert.Equal (2, level.drill.transform.position.z, 2);
		level.Play (0.24f);
		Assert.Equal (1.52, level.drill.transform.position.z, 2);
	}

	[Fact]
	public void ArrowLooksAtTheShownDestinationUntilTheLevelIsReached ()
	{
		Level level = new Level ();
		GameObject[] destinations = level.drill.destinations;
		level.Play (Level.Step);
		Assert.Equal (0.707, level.arrow.transform.rotation.y, 3);
		Pingpong.reachCount = 1;
		level.Play (Level.Step);
		Assert.False (destinations[0].activeSelf);
		Assert.Equal (1, level.arrow.transform.rotation.y, 3);
		Pingpong.reachCount = 2;
		level.Play (2 * Level.Step);
		Assert.False (destinations[1].activeSelf);
		Assert.Same (destinations[1].transform, level.arrow.target);
	}

	[Fact]
	public void LevelFinishesOnceBothRocksAreShattered ()
	{
		Level level = new Level ();
		GameSetup.isLevelFinish = false;
		foreach (GameObject rock in level.rocks) {
			VehicleStandardInput.Drilling = true;
			level.Play (21, rock);
		}
		Assert.True (Pingpong.isReached);
		Assert.False (level.arrow.gameObject.activeSelf);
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
		level.Play (1.9f);
		Assert.True (PrivacyPolicyHandler.isPanelActive);
		level.Play (0.2f);
		Assert.False (PrivacyPolicyHandler.isPanelActive);
	}
}
