/*
 * Drives the player's car through SceneTest and checks Generic's road. Pieces chain joint to
 * joint, the forward chain grows while the back one is trimmed, and curved pieces yaw 15 degrees,
 * with the opposite sign on the back chain. Orientation is saved to PlayerPrefs, and a car moved
 * far from the origin is brought back with its road and traffic.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoadTests : SceneTest {

	static Transform Piece(List<RoadGenerated> chain, int index)
	{
		return chain[index].Instantiated.transform;
	}

	[Fact]
	public void TheRoadGrowsAheadAndIsTrimmedBehind()
	{
		PlayerPrefs.SetInt("turns", 1);
		Generic road = Play();
		Near(new Vector3(0f, 0f, -50f), Piece(road.FwdGens, 0).position);
		// At 20 km/h, 5.56 m/s × 0.02 s × 150 frames is about 16.7 m backward.
		Drive(road, -20f, 150);
		Assert.Equal(2, road.BackGens.Count);
		// The second back piece must start at the first one's rear joint, child 2.
		Near(Piece(road.BackGens, 0).GetChild(2).position, Piece(road.BackGens, 1).position);
		// 90 km/h is 25 m/s, so 600 frames cover 300 m, six piece lengths.
		Drive(road, 90f, 600);
		Assert.Single(road.BackGens);
		Assert.True(road.FwdGens.Count >= 5);
		for (int i = 0; i < road.FwdGens.Count; i++)
		{
			Assert.Equal("Road0", road.FwdGens[i].Instantiated.tag);
			// Each forward piece must start at its predecessor's front joint, child 1.
			if (i > 0) Near(Piece(road.FwdGens, i - 1).GetChild(1).position, Piece(road.FwdGens, i).position);
		}
	}

	[Theory]
	[InlineData("Road0", 0f, 0f)]
	[InlineData("Road+30", 15f, 345f)]
	[InlineData("Road-30", 345f, 15f)]
	public void CurvedPiecesTurnFifteenDegreesTheOtherWayOnTheBackChain(string tag, float forward, float back)
	{
		PlayerPrefs.SetInt("pause", 1);
		Generic road = PlayerCar(new GameObject[] { GameScene.RoadPiece(tag) }, GameScene.Traffic());
		Drive(road, 20f, 1);
		Assert.Equal(forward, Piece(road.FwdGens, 1).rotation.eulerAngles.y, 2);
		Drive(road, -20f, 150);
		Assert.Equal(back, Piece(road.BackGens, 1).rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void OrientationIsPublishedAndACarTurnedRoundGivesMinusOne()
	{
		Generic road = Play();
		Assert.Equal(1, PlayerPrefs.GetInt("orientation"));
		road.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Engine.RunFrame();
		Assert.Equal(-1, PlayerPrefs.GetInt("orientation"));
	}

	[Theory]
	[InlineData(0f, 260f, 90f)]
	[InlineData(260f, 0f, 90f)]
	[InlineData(20f, 260f, -20f)]
	[InlineData(260f, 20f, -20f)]
	public void FarFromTheOriginCarRoadAndTrafficMoveBack(float x, float z, float speed)
	{
		PlayerPrefs.SetInt("turns", 1);
		Generic road = Play();
		// 100 m forward, then 75 m more or about 16.7 m back, then one frame at speed 0 so the
		// car's velocity is zero.
		Drive(road, 90f, 200);
		Drive(road, speed, 150);
		Drive(road, 0f, 1);
		Assert.NotEmpty(road.insT);
		float km = road.Km;
		Transform car = road.transform;
		// The car is moved 260 m along x or z. The next frame must bring that coordinate within 1
		// m of zero, and each tracked piece and car must keep its offset to the car within 0.5 m.
		car.position = car.position + new Vector3(x, 0f, z);
		List<Transform> moved = new List<Transform>();
		foreach (RoadGenerated piece in road.FwdGens) moved.Add(piece.Instantiated.transform);
		foreach (RoadGenerated piece in road.BackGens) moved.Add(piece.Instantiated.transform);
		foreach (TraffGenerated traffic in road.insT) moved.Add(traffic.Instantiated.transform);
		foreach (TraffGenerated traffic in road.insTT) moved.Add(traffic.Instantiated.transform);
		List<Vector3> relative = moved.ConvertAll(t => t.position - car.position);
		Engine.RunFrame();
		Assert.True(Mathf.Abs(x > z ? car.position.x : car.position.z) < 1f);
		for (int i = 0; i < moved.Count; i++)
			Near(relative[i], moved[i].position - car.position, 0.5f);
		Assert.True(road.Km >= km);
		float shifted = road.Km;
		Engine.RunFrame();
		// With the car at rest, the frame after the shift must leave Km unchanged, so the shift
		// itself adds no distance.
		Assert.Equal(shifted, road.Km, 3);
		Drive(road, 90f, 5);
		Assert.True(road.Km >= shifted);
	}
}
