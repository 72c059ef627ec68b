using UnityEngine;
using Xunit;

// The scene and PlayerPrefs are the engine's, one for the whole process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and no saved settings.
public abstract class SceneTest {

	protected SceneTest()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
	}

	// The example's scene with the first car, after its first frame.
	protected static Generic Play()
	{
		PlayerPrefs.SetInt("select", 1);
		GameScene.Build();
		Engine.RunFrame();
		return GameObject.FindWithTag("Player").GetComponent<Generic>();
	}

	// The example's player car alone, with that road and traffic, before its first frame.
	protected static Generic PlayerCar(GameObject[] road, GameObject[] traffic)
	{
		return ((GameObject)Object.Instantiate(GameScene.PlayerCar("Car", road, traffic))).GetComponent<Generic>();
	}

	protected static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.RunFrame();
	}

	// The player drives the car at speed km/h for that many frames.
	protected static void Drive(Generic player, float speed, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			GameScene.Drive(player.gameObject, speed);
			Engine.RunFrame();
		}
	}

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected.x + "," + expected.y + "," + expected.z + " got " + actual.x + "," + actual.y + "," + actual.z);
	}
}
