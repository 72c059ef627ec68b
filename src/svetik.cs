/*
 * Each frame it finds the object tagged "Player" and eases this object's yaw toward a value based
 * on that object's rotation.
 */
using UnityEngine;
public class svetik : MonoBehaviour 
{
	private float toAngle;
	private GameObject PlayCar;
	private Quaternion PlayRotation;
	void Update () 
	{
		if (PlayCar == null)
			PlayCar = GameObject.FindWithTag("Player");
		else
		{
			PlayRotation = PlayCar.transform.rotation;
			// This reads the quaternion's y component, not an Euler angle, so the target always
			// lies between -90 and 0 degrees.
			toAngle = -Mathf.Abs(PlayRotation.y*90);
			Quaternion rotation = Quaternion.Euler(0f, toAngle, 0f);
			transform.rotation = Quaternion.Slerp(transform.rotation,rotation,0.3f);
		}
	}
}
