/*
 * Spawns, at startup, the car prefab picked by the saved "select" value.
 */
using UnityEngine;

public class SozdanieAvto : MonoBehaviour {

	private int car;
	public GameObject[] Cars;

	
	void Start () {
		
		car=PlayerPrefs.GetInt("select");
		// The saved value counts from one, so 1 selects Cars[0].
		Instantiate(Cars[car-1]);
		
	}
	
}
