/*
 * Checks that the spawner clones the car whose 1-based garage number is saved under select (2
 * gives Car2), and that with no saved select the first frame throws.
 */
using System;
using UnityEngine;
using Xunit;

public class CarSpawnTests : SceneTest {

	[Fact]
	public void TheCarChosenInTheGarageIsSpawned()
	{
		PlayerPrefs.SetInt("select", 2);
		GameScene.Build();
		Engine.RunFrame();
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		Assert.Single(players);
		Assert.Equal("Car2(Clone)", players[0].name);
	}

	[Fact]
	public void NoSavedChoiceThrows()
	{
		GameScene.Build();
		Assert.Throws<IndexOutOfRangeException>(() => Engine.RunFrame());
	}
}
