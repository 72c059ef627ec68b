using UnityEngine;


public class TrMUVE : MonoBehaviour {

	public WheelSamy[] wheels;
	public Transform centerOfMass;
	public float throttle;
	public float brake;
	public float finalDriveRatio = 3.23f; 
	public float minRPM = 800.0f;
	public float maxRPM = 5600.0f;
	public float maxTorque = 210.0f;
	public float[] gearRatios;
	public float torqueRPM = 3600;
	public int gear;
	private float timerShiftUP;
	private float timerShiftDOWN;
	public float rpm;
	private float engineTorque;
	private float engineAngularVelo;
	private float ratio;
	public Light[] stop;
	private float zaderzhka;
	//тормоза
	public Transform rays;
	public int skorost;
	private float TormDistance;
	//ПОВОРОТ
	public float steering;
	public float LDistance;
	public float RDistance;
	void Start()
	{
		if ( centerOfMass != null )
			rigidbody.centerOfMass = centerOfMass.localPosition;	
		
		foreach ( WheelSamy wheel in wheels )
			wheel.massWheel = rigidbody.mass * .02f;	// Roughly 2% of the weight of the vehicle per wheel
		
		gear = 0;
		throttle = 1f;
		brake = 0;

	}
	
	void FixedUpdate()
	{
		
		
		// Measure vehicle speed from the rotation of a wheel
		skorost = (int)(wheels[3].GetComponent<WheelSamy>().RotationVelosity);
		

		
		// движение при торможении
		Ray ray = new Ray (rays.transform.position, -transform.forward);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 120)) {
			Debug.DrawLine(rays.transform.position, hit.point,Color.red);
			//если столкновение с бордюром - уменьшить скольжения при торможении
			if (hit.collider.tag == "bordur"){
				// A curb ahead gives a shorter stopping distance, so braking starts later.
				TormDistance=skorost*0.18f;

					
			}
			if (hit.collider.tag != "bordur"){
				TormDistance=skorost*0.35f+1.6f;
					
			}
			// Bands widen with speed. At skorost 100 off-curb, TormDistance is 36.6: full throttle
			// beyond 50.6, full brake within 36.6. A distance exactly on the upper edge matches no
			// band and keeps the previous values.
			if (hit.distance > TormDistance+skorost*0.14f) {
				throttle = 1; brake = 0;
			}
			if (hit.distance < TormDistance+skorost*0.14f && hit.distance >= TormDistance+skorost*0.1f) {
				throttle = 0.75f; brake = 0.25f;
			}
			if (hit.distance < TormDistance+skorost*0.1f && hit.distance >= TormDistance+skorost*0.043f) {
				throttle = 0.35f; brake = 0.6f;
			}
			if (hit.distance < TormDistance+skorost*0.043f && hit.distance >= TormDistance) {
				throttle = 0.2f; brake = 0.8f;
			}
			if (hit.distance <= TormDistance) {
				throttle = 0; brake = 1;
			}
				
		}
		
		
		//ПОВОРОТ
		Ray Lray = new Ray (rays.transform.position, transform.right);
		RaycastHit Lhit;
		if (Physics.Raycast (Lray, out Lhit, 40)) {
			Debug.DrawLine(rays.transform.position, Lhit.point,Color.blue);
			LDistance=Lhit.distance;
					
		}
		Ray Rray = new Ray (rays.transform.position, -transform.right);
		RaycastHit Rhit;
		if (Physics.Raycast (Rray, out Rhit, 40)) {
			Debug.DrawLine(rays.transform.position, Rhit.point,Color.green);
			RDistance=Rhit.distance;
					
		}
		// A side ray that misses keeps its last distance. With R 10 and L 3, steering is 2.
		steering=(RDistance-LDistance)/3.5f;
		
		
		ratio = gearRatios[gear]*finalDriveRatio;	// Set the current gearRatio and total the drive ratio
		float minEngineAngularVelo = minRPM/9.556f;	// Grab the minimium engine angular velocity
		
		// If the current angular velocity is greater than the minEngineAngularVelo set engineAngularVelo to the products of the skorost 
		// and ratio variables.  Otherwise set engineAngularVelo just above minEngineAngularVelo.
		if (engineAngularVelo > minEngineAngularVelo) {
			engineAngularVelo = skorost*ratio;
		}
		//движ на месте
		if (engineAngularVelo <= minEngineAngularVelo) {
			engineAngularVelo = minEngineAngularVelo+0.1f;
		}
		
		// 9.549296 is 60/(2π), converting rad/s to RPM.
		rpm = engineAngularVelo*9.549296f;	// convert from angular velocity to RPM

		// Torque climbs linearly to maxTorque at torqueRPM, then falls as torqueRPM/rpm, and is
		// zero from maxRPM. With defaults, 1800 rpm at full throttle gives 105.
		if ( rpm <= torqueRPM )
			engineTorque = maxTorque * rpm / torqueRPM * throttle;
		
		if ( rpm > torqueRPM && rpm < maxRPM )
			engineTorque = maxTorque * torqueRPM / rpm * throttle;
		
		if ( rpm >= maxRPM ) engineTorque = 0;
		
		//стоп-сигналы
		if (brake>0.35f) zaderzhka=0.5f;
		if (zaderzhka>0f) {
			zaderzhka-=Time.fixedDeltaTime;
			foreach ( Light stope in stop )
			{ 
				stope.enabled = true;
			}
		}
		else{
			foreach ( Light stope in stop )
			{ 
				stope.enabled = false;
			}
		}

		foreach ( WheelSamy wheel in wheels )
		{	
			
			// Adjust friction based upon throttle and brake values
			wheel.brake = brake;
			//поворот
			if (wheel.name=="WheelFL") wheel.steering = steering;
			if (wheel.name=="WheelFR") wheel.steering = steering;
			// Test for drive wheels
			/*  The engineTorque value is multipled by the ratio / 10.
			 */
			if (wheel.name=="WheelRL") wheel.driveTorque = engineTorque * ratio *.1f;
			if (wheel.name=="WheelRR") wheel.driveTorque = engineTorque * ratio *.1f;	
		}
		
		// With defaults, this shifts up above 5200 rpm and down below 2400. The timers prevent a
		// shift on every physics step.
		if (timerShiftUP>=0) timerShiftUP-=Time.fixedDeltaTime;
		if (rpm > torqueRPM+1600f  &&  timerShiftUP<0) {
			GearUp ();
			timerShiftUP=0.45f;
		}
		if (timerShiftDOWN>=0) timerShiftDOWN-=Time.fixedDeltaTime;
		if (rpm < torqueRPM-1200f  &&  timerShiftDOWN<0) {
			GearDown ();
			timerShiftDOWN=0.3f;
		}

	}
	
	
	void GearUp()
	{
		if ( gear < gearRatios.Length-1 )	// Test for bounds less than the total gearRatios
			gear++;
	
	}
	
	void GearDown()
	{
		if ( gear > 0 )		// Test for zero or first gear
			gear--;
		
	}
	
}
