/*
 * Builds a player road with traffic prefabs and drives it to check spawning. The checks are that
 * cars in insT and insTT appear at lane children of the farthest FwdGens piece, that a new car
 * follows once the last is close enough for the speed, that none spawn while paused, switched off
 * or reversing, and that cars moved below the road leave both lists and the scene. The PlayerPrefs
 * keys turns and pause are set before the road is built.
 */
using UnityEngine;
using Xunit;

public class TrafficTests : SceneTest {

	[Theory]
	[InlineData("trafficL", 3, 5)]
	[InlineData("trafficR", 4, 6)]
	public void TrafficSpawnsAtTheFarPieceBySideTag(string tag, int child, int otherLaneChild)
	{
		PlayerPrefs.SetInt("turns", 1);
		Generic road = PlayerCar(GameScene.Roads(), new GameObject[] { GameScene.TrafficCar(tag) });
		// Drives one step at a time, at most 20, until the first traffic car exists.
		for (int i = 0; i < 20 && road.insT.Count == 0; i++) Drive(road, 90f, 1);
		Transform far = road.FwdGens[road.FwdGens.Count - 1].Instantiated.transform;
		// The side tag decides the children: trafficL puts insT at child 3 and insTT at 5, and
		// trafficR uses 4 and 6.
		Near(far.GetChild(child).position, road.insT[0].Instantiated.transform.position);
		Near(far.GetChild(otherLaneChild).position, road.insTT[0].Instantiated.transform.position);
	}

	[Theory]
	[InlineData(90f, 120f)]
	[InlineData(200f, 165f)]
	public void ANewCarComesWhenTheLastIsNearerThanTheSpeedAllows(float speed, float distance)
	{
		PlayerPrefs.SetInt("turns", 1);
		Generic road = Play();
		float last = float.MaxValue;
		for (int i = 0; i < 1000 && road.insT.Count < 2; i++)
		{
			// last holds the first car's distance on the step before the second spawns, so it
			// measures the spawn threshold: within 3 below 120 at speed 90 and below 165 at 200.
			if (road.insT.Count == 1) last = Vector3.Distance(road.insT[0].Instantiated.transform.position, road.transform.position);
			Drive(road, speed, 1);
		}
		Assert.Equal(2, road.insT.Count);
		Assert.InRange(last, distance - 3f, distance);
	}

	[Theory]
	[InlineData(1, true, 90f)]
	[InlineData(0, false, 90f)]
	[InlineData(0, true, -20f)]
	public void NoTrafficWhilePausedSwitchedOffOrReversing(int pause, bool on, float speed)
	{
		PlayerPrefs.SetInt("pause", pause);
		GameObject prefab = GameScene.PlayerCar("Car", GameScene.Roads(), GameScene.Traffic());
		// TRAFFIC is set on the prefab before Instantiate so the copy starts with that setting.
		prefab.GetComponent<Generic>().TRAFFIC = on;
		Generic road = ((GameObject)Object.Instantiate(prefab)).GetComponent<Generic>();
		Drive(road, speed, 100);
		Assert.Empty(road.insT);
		Assert.Empty(road.insTT);
	}

	[Fact]
	public void ATrafficCarBelowTheRoadIsRemoved()
	{
		Generic road = Play();
		Drive(road, 90f, 10);
		GameObject[] fallen = { road.insT[0].Instantiated, road.insTT[0].Instantiated };
		// Both cars are moved to y 0.5 at z 100; one more Drive must remove them from both lists
		// and from the scene's tagged objects.
		foreach (GameObject car in fallen) car.transform.position = new Vector3(0f, 0.5f, 100f);
		Drive(road, 90f, 1);
		foreach (GameObject car in fallen)
		{
			Assert.DoesNotContain(road.insT, t => t.Instantiated == car);
			Assert.DoesNotContain(road.insTT, t => t.Instantiated == car);
			Assert.DoesNotContain(car, GameObject.FindGameObjectsWithTag(car.tag));
		}
	}
}
