/*
 * Checks a single traffic car's behaviour frame by frame: pulling away and shifting up, braking
 * for a wall ahead, steering between side walls, throttle and brake bands by distance and wall
 * tag, how long the stop lights stay on, and the engine torque curve. Car places the prefab at the
 * origin, Wall adds tagged boxes in its path, and Braking clears the engine before running one
 * frame at a fixed wheel spin, so each theory row starts from the same state.
 */
using UnityEngine;
using Xunit;

public class TrafficCarTests : SceneTest {

	// A traffic car from the example's prefab at the origin, its front toward -z.
	static TrMUVE Car()
	{
		return ((GameObject)Object.Instantiate(GameScene.TrafficCar("trafficL"), Vector3.zero, Quaternion.identity)).GetComponent<TrMUVE>();
	}

	static GameObject Wall(Vector3 position, Vector3 size, string tag = "wall")
	{
		GameObject wall = new GameObject("wall");
		wall.tag = tag;
		wall.transform.position = position;
		GameScene.Box(wall, size);
		return wall;
	}

	static WheelSamy Wheel(TrMUVE car, string name)
	{
		return System.Array.Find(car.wheels, w => w.name == name);
	}

	[Fact]
	public void PullsAwayAndShiftsUp()
	{
		TrMUVE car = Car();
		for (int i = 0; i < 400; i++)
		{
			Engine.RunFrame();
			// The gear must stay a valid index into gearRatios on every frame, not just after the
			// last one.
			Assert.InRange(car.gear, 0, car.gearRatios.Length - 1);
		}
		Assert.True(car.skorost > 30, "skorost " + car.skorost);
		Assert.Equal(1, car.gear);
		Assert.True(car.transform.position.z < -20f, "z " + car.transform.position.z);
	}

	[Fact]
	public void BrakesForAWallAheadAndStopsShortOfIt()
	{
		TrMUVE car = Car();
		// The wall is centred at z -80.5 with depth 1, so the last assertion wants the rays to end
		// up within 10 units short of it.
		Wall(new Vector3(0f, 0f, -80.5f), new Vector3(20f, 5f, 1f));
		bool lights = false;
		for (int i = 0; i < 1500; i++)
		{
			Engine.RunFrame();
			// The |= latch keeps the result even if the lights switch off again after the car has
			// stopped; both lights only need to be lit together in some frame.
			lights |= car.stop[0].enabled && car.stop[1].enabled;
		}
		Assert.True(lights);
		Assert.True(car.rigidbody.velocity.magnitude < 0.5f, "speed " + car.rigidbody.velocity.magnitude);
		Assert.InRange(car.rays.position.z, -80f, -70f);
	}

	[Fact]
	public void SteersAwayFromTheNearerSideWallWithTheFrontWheels()
	{
		TrMUVE car = Car();
		// The car at x 0 is nearer the wall at x 3 than the one at x -9, so it should drift toward
		// -x.
		Wall(new Vector3(3f, 0f, -50f), new Vector3(1f, 5f, 200f));
		Wall(new Vector3(-9f, 0f, -50f), new Vector3(1f, 5f, 200f));
		Run(200);
		Assert.True(Wheel(car, "WheelFL").steering > 0f && Wheel(car, "WheelFR").steering > 0f);
		// Only the front wheels may steer and only the rear wheels may carry drive torque.
		Assert.Equal(0f, Wheel(car, "WheelRL").steering + Wheel(car, "WheelRR").steering);
		Assert.True(Wheel(car, "WheelRL").driveTorque > 0f && Wheel(car, "WheelRR").driveTorque > 0f);
		Assert.Equal(0f, Wheel(car, "WheelFL").driveTorque + Wheel(car, "WheelFR").driveTorque);
		Assert.True(car.transform.position.x < -0.5f, "x " + car.transform.position.x);
	}

	// One frame with the wheel spinning at skorost 100 and a wall that far ahead of the rays.
	static TrMUVE Braking(float distance, string tag)
	{
		// Clearing first lets the theory rows and the stop-light test reuse this helper without
		// cars left over from earlier runs.
		Engine.Clear();
		TrMUVE car = Car();
		Wall(new Vector3(0f, 0f, -2.5f - distance), new Vector3(20f, 5f, 1f), tag);
		// A spin just above 100 makes the car read skorost 100 after one frame, as each theory row
		// asserts.
		car.wheels[3].RotationVelosity = 100.1f;
		Engine.RunFrame();
		return car;
	}

	/// <summary>
	/// At 52 the car keeps full throttle, from 48 to 38.5 brake rises as throttle falls, and at 30
	/// it brakes fully; the bordur row at 30 gives the same result as a wall at 48.
	/// </summary>
	[Theory]
	[InlineData(52f, "wall", 1f, 0f)]
	[InlineData(48f, "wall", 0.75f, 0.25f)]
	[InlineData(43f, "wall", 0.35f, 0.6f)]
	[InlineData(38.5f, "wall", 0.2f, 0.8f)]
	[InlineData(30f, "wall", 0f, 1f)]
	[InlineData(30f, "bordur", 0.75f, 0.25f)]
	public void BrakingBandsWidenWithSpeedAndShortenOnACurb(float distance, string tag, float throttle, float brake)
	{
		TrMUVE car = Braking(distance, tag);
		Assert.Equal(100, car.skorost);
		Assert.Equal(throttle, car.throttle);
		Assert.Equal(brake, car.brake);
	}

	[Fact]
	public void StopLightsStayOnHalfASecondAfterBraking()
	{
		TrMUVE car = Braking(30f, "wall");
		// With the wall moved out of reach the brake releases, yet the lights stay on after 20
		// frames and are off by 30.
		GameObject.FindWithTag("wall").transform.position = new Vector3(0f, 0f, -110f);
		Run(20);
		Assert.Equal(0f, car.brake);
		Assert.True(car.stop[0].enabled);
		Run(10);
		Assert.False(car.stop[0].enabled);
	}

	[Theory]
	[InlineData(20.1f, 105f)]
	[InlineData(70.1f, 0f)]
	public void TorqueCurve(float wheelSpin, float torque)
	{
		TrMUVE car = Car();
		// One gear that makes skorost 20 exactly 1800 rpm.
		car.gearRatios = new float[] { 1800f / (9.549296f * 20f * 3.23f) };
		for (int i = 0; i < 2; i++)
		{
			car.wheels[3].RotationVelosity = wheelSpin;
			Engine.RunFrame();
		}
		// Dividing the wheel's drive torque by the same ratio chain times 0.1 gives the engine
		// torque: 105 at spin 20.1, and 0 once the spin reaches 70.1.
		Assert.Equal(torque, Wheel(car, "WheelRR").driveTorque / (car.gearRatios[0] * 3.23f * 0.1f), 2);
		Assert.Equal(0, car.gear);
	}
}
