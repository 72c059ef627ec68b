using UnityEngine;


public class WheelSamy : MonoBehaviour {

	public float radius = 0.3f;
	public float massWheel;
	public float driveTorque;
	public float brake;
	public float steering;
	public float RotationVelosity;
	private Quaternion restRotation;
	private Rigidbody car;
	
	void Start()
	{
		restRotation = transform.localRotation;
		car = transform.parent.rigidbody;
	}
	
	void FixedUpdate()
	{
		//поворот: steering degrees about the vertical axis from the rest pose
		transform.localRotation = restRotation * Quaternion.Euler(0f, steering, 0f);
		Vector3 velo = car.GetPointVelocity(transform.position);
		float along = Vector3.Dot(velo, transform.forward);
		// Rolling without slip: spin in rad/s is the ground speed along the wheel over its radius
		RotationVelosity = along / radius;
		
		// This wheel carries a quarter of the car and its own mass
		float share = car.mass * 0.25f;
		float load = (share + massWheel) * 9.81f;
		float push = driveTorque / radius;
		//тормоза: against the rolling, never more than stops the wheel in this step
		push -= Mathf.Sign(along) * Mathf.Min(brake * load, Mathf.Abs(along) * share / Time.fixedDeltaTime);
		// Grip takes away the sliding across the wheel
		float grip = -Vector3.Dot(velo, transform.right) * share / Time.fixedDeltaTime;
		car.AddForceAtPosition(transform.forward * push + transform.right * grip, transform.position);
	}
}
