/*
 * Checks svetik: with a player, the light turns part of the way toward its target each frame; with
 * no player, its rotation stays.
 */
using UnityEngine;
using Xunit;

public class LightTests : SceneTest {

	[Fact]
	public void TheLightTurnsThirtyPercentOfTheWayEachFrame()
	{
		PlayerPrefs.SetInt("select", 1);
		GameObject light = GameScene.Build();
		Engine.RunFrame();
		// Raw quaternion y of a 60 degree yaw is 0.5: the light aims at -45.
		GameObject.FindWithTag("Player").transform.rotation = Quaternion.Euler(0f, 60f, 0f);
		Engine.RunFrame();
		// One frame covers 0.3 × 45 = 13.5 degrees, read back as 346.5; the next adds 0.3 × 31.5 =
		// 9.45, giving 22.95.
		Assert.Equal(360f - 13.5f, light.transform.rotation.eulerAngles.y, 2);
		Engine.RunFrame();
		Assert.Equal(360f - 22.95f, light.transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void WithoutAPlayerTheLightStays()
	{
		GameObject light = new GameObject("Light");
		light.AddComponent<svetik>();
		light.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
		Run(3);
		Assert.Equal(30f, light.transform.rotation.eulerAngles.y, 2);
	}
}
