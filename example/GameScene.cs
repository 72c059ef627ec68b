using System.Collections.Generic;
using UnityEngine;

// What the game's scene and prefabs hold, built in code: blank placeholders, no art.
public static class GameScene {

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition, float yaw = 0f)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		child.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
		return child;
	}

	public static BoxCollider Box(GameObject g, Vector3 size)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	// The traffic car: its front is its -z side; the wheels rest turned round to roll toward it.
	public static GameObject TrafficCar(string tag)
	{
		GameObject car = new GameObject("TrafficCar");
		car.tag = tag;
		car.AddComponent<Rigidbody>().mass = 400f;
		Box(car, new Vector3(1.8f, 1.4f, 4.2f));
		TrMUVE drive = car.AddComponent<TrMUVE>();
		drive.gearRatios = new float[] { 4.5f, 3.2f };
		drive.rays = Child(car, "rays", new Vector3(0f, 0.2f, -2f)).transform;
		drive.wheels = new WheelSamy[] {
			Child(car, "WheelFL", new Vector3(0.8f, 0f, -1.3f), 180f).AddComponent<WheelSamy>(),
			Child(car, "WheelFR", new Vector3(-0.8f, 0f, -1.3f), 180f).AddComponent<WheelSamy>(),
			Child(car, "WheelRL", new Vector3(0.8f, 0f, 1.3f), 180f).AddComponent<WheelSamy>(),
			Child(car, "WheelRR", new Vector3(-0.8f, 0f, 1.3f), 180f).AddComponent<WheelSamy>() };
		drive.stop = new Light[] {
			Child(car, "StopL", new Vector3(0.6f, 0f, 2.1f)).AddComponent<Light>(),
			Child(car, "StopR", new Vector3(-0.6f, 0f, 2.1f)).AddComponent<Light>() };
		return Engine.Prefab(car);
	}

	public const float PieceLength = 50f;

	// A road piece, PieceLength long from its origin along +z, children in the order Generic reads them:
	// 0 the road with its curbs, 1 the front joint, 2 the rear joint, 3/4 and 5/6 the spawn points
	// of the oncoming lanes and of the player's (left, right). The rear joint is turned 180 degrees
	// about its forward axis, so its yaw stays the piece's: turned about y, Generic's BackGeneration
	// would lay every second piece back onto the one before.
	public static GameObject RoadPiece(string tag)
	{
		GameObject piece = new GameObject(tag);
		piece.tag = tag;
		GameObject road = Child(piece, "road", Vector3.zero);
		foreach (float x in new float[] { -10.5f, -3.5f, 3.5f })
			Box(Child(road, "bordur", new Vector3(x, 1f, PieceLength / 2f)), new Vector3(0.3f, 0.6f, PieceLength)).tag = "bordur";
		Child(piece, "front", new Vector3(0f, 0f, PieceLength));
		Child(piece, "rear", new Vector3(0f, 0f, -PieceLength)).transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		Child(piece, "oncomingL", new Vector3(-8.75f, 1f, PieceLength / 2f));
		Child(piece, "oncomingR", new Vector3(-5.25f, 1f, PieceLength / 2f));
		Child(piece, "aheadL", new Vector3(-1.75f, 1f, PieceLength / 2f), 180f);
		Child(piece, "aheadR", new Vector3(1.75f, 1f, PieceLength / 2f), 180f);
		return Engine.Prefab(piece);
	}

	public static GameObject[] Roads()
	{
		return new GameObject[] { RoadPiece("Road0"), RoadPiece("Road+30"), RoadPiece("Road-30") };
	}

	public static GameObject[] Traffic()
	{
		return new GameObject[] { TrafficCar("trafficL"), TrafficCar("trafficR") };
	}

	// The player's car drives along +z; the player's own driving sets its velocity.
	public static GameObject PlayerCar(string name, GameObject[] road, GameObject[] traffic)
	{
		GameObject car = new GameObject(name);
		car.tag = "Player";
		car.transform.position = new Vector3(0f, 1f, 0f);
		car.AddComponent<Rigidbody>().mass = 1200f;
		Box(car, new Vector3(1.8f, 1.4f, 4.2f));
		Generic generic = car.AddComponent<Generic>();
		generic.ElementRoad = road;
		generic.traffic = traffic;
		return Engine.Prefab(car);
	}

	// The player's own driving: it keeps to the road, taking the heading of the piece under the
	// car, and drives at speed km/h along its forward (negative reverses).
	public static void Drive(GameObject player, float speed)
	{
		Generic generic = player.GetComponent<Generic>();
		foreach (List<RoadGenerated> chain in new List<RoadGenerated>[] { generic.FwdGens, generic.BackGens })
			foreach (RoadGenerated piece in chain)
			{
				Transform t = piece.Instantiated.transform;
				float along = Vector3.Dot(player.transform.position - t.position, t.forward);
				if (along >= 0f && along < PieceLength) player.transform.rotation = Quaternion.Euler(0f, t.rotation.eulerAngles.y, 0f);
			}
		player.GetComponent<Rigidbody>().velocity = player.transform.forward * (speed / 3.6f);
	}

	// The scene: the spawner with the garage's two cars, and the light that follows the player.
	public static GameObject Build()
	{
		GameObject[] road = Roads(), traffic = Traffic();
		new GameObject("Spawner").AddComponent<SozdanieAvto>().Cars = new GameObject[] {
			PlayerCar("Car1", road, traffic), PlayerCar("Car2", road, traffic) };
		GameObject light = new GameObject("Light");
		light.AddComponent<Light>();
		light.AddComponent<svetik>();
		return light;
	}
}
