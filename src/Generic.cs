/*
 * Builds an endless road around the object it is attached to, which must have a rigidbody. Pieces
 * from the ElementRoad prefabs are chained forward and backward from one shared starting piece;
 * new pieces are added near the end the object is heading toward, and far pieces are removed
 * behind it. Each frame Update finds the direction of travel and the facing relative to the road,
 * and shifts the object, road and traffic back toward the origin once x or z passes 250. It also
 * keeps a running distance in Km, spawns traffic from child points of the end piece into insT and
 * insTT, and reads or writes the PlayerPrefs keys "orientation", "turns" and "pause".
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds one spawned road piece; being Serializable lets the lists of them on Generic show in the
/// Inspector.
/// </summary>
[System.Serializable]
public class RoadGenerated
{
	public GameObject Instantiated;
}


/// <summary>
/// Holds one spawned traffic object, used the same way as RoadGenerated.
/// </summary>
[System.Serializable]
public class TraffGenerated
{
	public GameObject Instantiated;
}

public class Generic : MonoBehaviour 
{
	/// <summary>
	/// Road prefabs; each needs child 1 and child 2 as attach points and children 3 to 6 as traffic
	/// spawn points. Index 0 is the starting piece and the only one used when "turns" is 1.
	/// </summary>
	public GameObject[] ElementRoad;
	private int randRd;
	private float LastDistanse;
	private float FirstDistanse;
	private int RoadRotatoinY;
	private int MyRotatoinY;
	private float RotY;
	/// <summary>
	/// +1 or -1 by the sign of velocity along transform.forward; it keeps its last value while that
	/// speed is within 0.1 of zero.
	/// </summary>
	public int napravlenie;
	/// <summary>
	/// +1 when the object's yaw is within about 90 degrees of the yaw of the piece at FwdGens[0],
	/// -1 otherwise.
	/// </summary>
	public int orientation;
	public float Km;
	private float KmPlus;
	/// <summary>
	/// Two chains that share their index 0 piece: FwdGens grows from child 1 of its last piece,
	/// BackGens from child 2. The shared piece must stay at index 0 of both lists, because the
	/// origin shift and the destroy methods rely on it.
	/// </summary>
	public List<RoadGenerated> FwdGens = new List<RoadGenerated>();
	public List<RoadGenerated> BackGens = new List<RoadGenerated>();
	private int turns;
	//---traffic GENERATOR--//
	public bool TRAFFIC = true;
	public GameObject[] traffic;
	/// <summary>
	/// Traffic spawned at children 3 and 4 (insT) and at children 5 and 6 (insTT) of the end piece;
	/// only index 0 of each list is ever removed.
	/// </summary>
	public List<TraffGenerated> insT = new List<TraffGenerated>();
	public List<TraffGenerated> insTT= new List<TraffGenerated>();
	private float InsDistanceTraff;
	private float InsDistanceVstrTraff;
	private GameObject trafTL;
	private GameObject trafTR;
	private GameObject trafTTL;
	private GameObject trafTTR;
	private int randTr;
	private bool trafgen;
	private bool trafgenV;
	/// <summary>
	/// Gap in world units at which the next traffic object is spawned; it is set from the current
	/// speed in km/h.
	/// </summary>
	private float speedDistanse;
	/// <summary>
	/// Seeds both chains with one piece, which must exist before Update reads FwdGens[0] and the
	/// last element of each list.
	/// </summary>
	void Start () 
	{
		napravlenie = 1;
		orientation = 1;
		GameObject  FirstInstRD = Instantiate(ElementRoad[0], new Vector3(0f,0f,-50f), new Quaternion(0f,0f,0f,0f)) as GameObject;
		RoadGenerated FirstInstRD1 = new RoadGenerated();
		FirstInstRD1.Instantiated = FirstInstRD;
		// The same wrapper goes into both lists, so that they start out sharing index 0.
		BackGens.Add(FirstInstRD1);
		FwdGens.Add(FirstInstRD1);
	}

	void Update ()
	{
		// Km is the distance banked in KmPlus before the last origin shift plus the straight-line
		// distance from the current origin, scaled by 0.01; a shift banks Km less the distance
		// that stays after it, so the total neither drops nor jumps.
		Km = KmPlus + Mathf.Sqrt(transform.position.z * transform.position.z + transform.position.x * transform.position.x) * 0.01f;
		// Forward speed component; the 0.1 dead zone keeps napravlenie steady when the object is
		// nearly stopped.
		float vel = Vector3.Dot( rigidbody.velocity,transform.forward);
		if (vel > 0.1f)
			napravlenie = 1;
		if (vel < -0.1f)
			napravlenie = -1;
		// Both yaws are truncated to whole degrees in 0 to 359, because Unity returns eulerAngles
		// in 0 to 360.
		MyRotatoinY = (int)transform.rotation.eulerAngles.y;
		RoadRotatoinY = (int)FwdGens[0].Instantiated.transform.rotation.eulerAngles.y;
		// Each road-yaw quadrant tests whether the object's yaw lies within 90 degrees of the road
		// yaw, wrapping past 360. For example, with road yaw 120 and object yaw 200, 200 lies in
		// [30, 210), so orientation is 1; with object yaw 250 it is -1.
		if(RoadRotatoinY >= 0 && RoadRotatoinY < 90)
		{
			if (MyRotatoinY <  90+RoadRotatoinY)
				orientation = 1;
			if (MyRotatoinY >= 90+RoadRotatoinY && MyRotatoinY < 270+RoadRotatoinY)
				orientation = -1;
			if (MyRotatoinY >= 270+RoadRotatoinY)
				orientation = 1;
		}
		if (RoadRotatoinY >= 90 && RoadRotatoinY < 180)
		{
			if (MyRotatoinY >=  0+(RoadRotatoinY-90) && MyRotatoinY < 180+(RoadRotatoinY-90))
				orientation = 1;
			if (MyRotatoinY >= 180 +(RoadRotatoinY-90) && MyRotatoinY <= 360)
				orientation = -1;
			if (MyRotatoinY <=    0 +(RoadRotatoinY-90))
				orientation = -1;
		}
		if (RoadRotatoinY >= 180 && RoadRotatoinY < 270)
		{
			if (MyRotatoinY >=  90+(RoadRotatoinY-180) && MyRotatoinY < 270+(RoadRotatoinY-180))
				orientation = 1;
			if (MyRotatoinY <   90+(RoadRotatoinY-180))
				orientation = -1;
			if (MyRotatoinY >=  270+(RoadRotatoinY-180))
				orientation = -1;
		}
		if (RoadRotatoinY >= 270 && RoadRotatoinY <= 360)
		{
			if (MyRotatoinY >    180+(RoadRotatoinY-270))
				orientation = 1;
			if (MyRotatoinY <=   180+(RoadRotatoinY-270) && MyRotatoinY > 0+(RoadRotatoinY-270))
				orientation = -1;
			if (MyRotatoinY <=  0+(RoadRotatoinY-270))
				orientation = 1;
		}
		// Stored every frame under the key "orientation".
		PlayerPrefs.SetInt("orientation",orientation);
		if(Mathf.Abs(transform.position.z) > 250.0f)
		{
			// Example: at x 30, z 260, Km is KmPlus + sqrt(900 + 67600) * 0.01 = KmPlus + 2.62.
			// The new KmPlus is Km - 0.30, and after the shift the distance term is 30 * 0.01 =
			// 0.30, so Km stays the same.
			KmPlus = Km - Mathf.Abs(transform.position.x) * 0.01f;
			// Subtracting the same Diff from the object, every road piece and every traffic object
			// keeps their relative positions while the object returns to z 0.
			float Diff = transform.position.z;
			transform.position = new Vector3(transform.position.x,transform.position.y,
			                                 transform.position.z - Diff);
			// One road chain is moved, chosen by the orientation and direction pair; the other
			// chain, which shares only its first piece with it, is moved after it.
			if(orientation ==  1 && napravlenie ==  1)
			{
				for (int i=0; i < FwdGens.Count; i++)
				{
					FwdGens[i].Instantiated.transform.position = new Vector3(FwdGens[i].Instantiated.transform.position.x,
					                                                         FwdGens[i].Instantiated.transform.position.y,
					                                                         FwdGens[i].Instantiated.transform.position.z - Diff);
				}
			}
			if(orientation == 1 && napravlenie == -1)
			{
				for (int i=0; i < BackGens.Count; i++)
				{
					BackGens[i].Instantiated.transform.position = new Vector3(BackGens[i].Instantiated.transform.position.x,
					                                                          BackGens[i].Instantiated.transform.position.y,
					                                                          BackGens[i].Instantiated.transform.position.z - Diff);
				}
			}
			if(orientation == -1 && napravlenie == 1)
			{
				for (int i=0; i < BackGens.Count; i++)
				{
					BackGens[i].Instantiated.transform.position = new Vector3(BackGens[i].Instantiated.transform.position.x,
					                                                          BackGens[i].Instantiated.transform.position.y,
					                                                          BackGens[i].Instantiated.transform.position.z - Diff);
				}
			}
			if(orientation == -1 && napravlenie == -1)
			{
				for (int i=0; i < FwdGens.Count; i++)
				{
					FwdGens[i].Instantiated.transform.position = new Vector3(FwdGens[i].Instantiated.transform.position.x,
					                                                         FwdGens[i].Instantiated.transform.position.y,
					                                                         FwdGens[i].Instantiated.transform.position.z - Diff);
				}
			}
			// The loop starts at 1 because index 0 is the shared piece and was already moved
			// above; starting at 0 would shift it twice.
			List<RoadGenerated> OtherGens = orientation == napravlenie ? BackGens : FwdGens;
			for (int i=1; i < OtherGens.Count; i++)
			{
				OtherGens[i].Instantiated.transform.position = new Vector3(OtherGens[i].Instantiated.transform.position.x,
				                                                           OtherGens[i].Instantiated.transform.position.y,
				                                                           OtherGens[i].Instantiated.transform.position.z - Diff);
			}
			for (int i=0; i < insT.Count; i++)
			{
				insT[i].Instantiated.transform.position = new Vector3(insT[i].Instantiated.transform.position.x,
				                                                      insT[i].Instantiated.transform.position.y,
				                                                      insT[i].Instantiated.transform.position.z - Diff);
			}
			for (int i=0; i < insTT.Count; i++)
			{
				insTT[i].Instantiated.transform.position = new Vector3(insTT[i].Instantiated.transform.position.x,
				                                                       insTT[i].Instantiated.transform.position.y,
				                                                       insTT[i].Instantiated.transform.position.z - Diff);
			}
		}
		// Same shift along x. If both axes pass 250 in one frame, this uses the Km computed at the
		// top of the frame, with z already at 0, so KmPlus still matches.
		if(Mathf.Abs(transform.position.x) > 250.0f)
		{
			KmPlus = Km - Mathf.Abs(transform.position.z) * 0.01f;
			float Diff = transform.position.x;
			transform.position = new Vector3(transform.position.x - Diff,transform.position.y,
			                                 transform.position.z);
			if(orientation ==  1 && napravlenie ==  1)
			{
				for (int i=0; i < FwdGens.Count; i++)
				{
					FwdGens[i].Instantiated.transform.position = new Vector3(FwdGens[i].Instantiated.transform.position.x - Diff,
					                                                         FwdGens[i].Instantiated.transform.position.y,
					                                                         FwdGens[i].Instantiated.transform.position.z);
				}
			}
			if(orientation == 1 && napravlenie == -1)
			{
				for (int i=0; i < BackGens.Count; i++)
				{
					BackGens[i].Instantiated.transform.position = new Vector3(BackGens[i].Instantiated.transform.position.x - Diff,
					                                                          BackGens[i].Instantiated.transform.position.y,
					                                                          BackGens[i].Instantiated.transform.position.z);
				}
			}
			if(orientation == -1 && napravlenie == 1)
			{
				for (int i=0; i < BackGens.Count; i++)
				{
					BackGens[i].Instantiated.transform.position = new Vector3(BackGens[i].Instantiated.transform.position.x - Diff,
					                                                          BackGens[i].Instantiated.transform.position.y,
					                                                          BackGens[i].Instantiated.transform.position.z);
				}
			}
			if(orientation == -1 && napravlenie == -1)
			{
				for (int i=0; i < FwdGens.Count; i++)
				{
					FwdGens[i].Instantiated.transform.position = new Vector3(FwdGens[i].Instantiated.transform.position.x - Diff,
					                                                         FwdGens[i].Instantiated.transform.position.y,
					                                                         FwdGens[i].Instantiated.transform.position.z);
				}
			}
			List<RoadGenerated> OtherGens = orientation == napravlenie ? BackGens : FwdGens;
			for (int i=1; i < OtherGens.Count; i++)
			{
				OtherGens[i].Instantiated.transform.position = new Vector3(OtherGens[i].Instantiated.transform.position.x - Diff,
				                                                           OtherGens[i].Instantiated.transform.position.y,
				                                                           OtherGens[i].Instantiated.transform.position.z);
			}
			for (int i=0; i < insT.Count; i++)
			{
				insT[i].Instantiated.transform.position = new Vector3(insT[i].Instantiated.transform.position.x - Diff,
				                                                      insT[i].Instantiated.transform.position.y,
				                                                      insT[i].Instantiated.transform.position.z);
			}
			for (int i=0; i < insTT.Count; i++)
			{
				insTT[i].Instantiated.transform.position = new Vector3(insTT[i].Instantiated.transform.position.x - Diff,
				                                                       insTT[i].Instantiated.transform.position.y,
				                                                       insTT[i].Instantiated.transform.position.z);
			}
		}
		// A "turns" value of 0 picks a random prefab every frame and 1 fixes index 0; any other
		// value keeps the last pick. The pick is used only if a piece is generated this frame.
		turns = PlayerPrefs.GetInt("turns",0);
		if (turns == 0)randRd = Random.Range(0,ElementRoad.Length);
		if (turns == 1)randRd = 0;
		// The chain that grows is FwdGens when orientation times napravlenie is 1, and BackGens
		// when it is -1. The add distance is 210 when napravlenie is 1 and 38 when it is -1, and
		// the remove distance is the other of the two.
		if (orientation == 1)
		{
			if (napravlenie == 1)
			{
				// Trims the trailing chain one piece per frame once the leading chain has more
				// than 5 pieces; Count > 1 keeps the shared piece.
				if (FwdGens.Count > 5 && BackGens.Count > 1)
				{
					Destroy(BackGens[BackGens.Count - 1].Instantiated);
					BackGens.Remove(BackGens[BackGens.Count - 1]);
				} 
				// FirstDistanse is measured to the far end of the chain, and LastDistanse to the
				// shared piece at index 0.
				FirstDistanse = Vector3.Distance(FwdGens[FwdGens.Count - 1].Instantiated.transform.position,transform.position);
				if (FirstDistanse <= 210)ForwardGeneration();
				LastDistanse = Vector3.Distance(transform.position,FwdGens[0].Instantiated.transform.position);
				if (LastDistanse >= 38 && FwdGens.Count > 5)ForwardDestroy();
			}
			if (napravlenie == -1)
			{
				// While BackGens grows from 2 to more than 5 pieces, these steps remove one
				// FwdGens piece at each stage, until FwdGens holds only the shared piece. For
				// example, with Back 4 and Fwd 4, Fwd drops to 3; then Back 5 with Fwd 3 drops it
				// to 2.
				if (BackGens.Count == 2 && FwdGens.Count > 5)
				{
					Destroy(FwdGens[FwdGens.Count - 1].Instantiated);
					FwdGens.Remove(FwdGens[FwdGens.Count - 1]);
				}
				if (BackGens.Count == 3 && FwdGens.Count >= 5)
				{
					Destroy(FwdGens[FwdGens.Count - 1].Instantiated);
					FwdGens.Remove(FwdGens[FwdGens.Count - 1]);
				}
				if (BackGens.Count == 4 && FwdGens.Count == 4)
				{
					Destroy(FwdGens[FwdGens.Count - 1].Instantiated);
					FwdGens.Remove(FwdGens[FwdGens.Count - 1]);
				}
				if (BackGens.Count == 5 && FwdGens.Count == 3)
				{
					Destroy(FwdGens[FwdGens.Count - 1].Instantiated);
					FwdGens.Remove(FwdGens[FwdGens.Count - 1]);
				}
				if (BackGens.Count > 5 && FwdGens.Count == 2)
				{
					Destroy(FwdGens[FwdGens.Count - 1].Instantiated);
					FwdGens.Remove(FwdGens[FwdGens.Count - 1]);
				}
				FirstDistanse = Vector3.Distance(BackGens[BackGens.Count - 1].Instantiated.transform.position,transform.position);
				if (FirstDistanse <= 38)BackGeneration();
				LastDistanse = Vector3.Distance(transform.position,BackGens[0].Instantiated.transform.position);
				if (LastDistanse >= 210 && BackGens.Count > 5)BackDestroy();
			}
		}
		if (orientation == -1)
		{
			if (napravlenie == 1)
			{
				if (BackGens.Count > 5 && FwdGens.Count > 1)
				{
					Destroy(FwdGens[FwdGens.Count - 1].Instantiated);
					FwdGens.Remove(FwdGens[FwdGens.Count - 1]);
				}
				FirstDistanse = Vector3.Distance(BackGens[BackGens.Count - 1].Instantiated.transform.position,transform.position);
				if (FirstDistanse <= 210)BackGeneration();
				LastDistanse = Vector3.Distance(transform.position,BackGens[0].Instantiated.transform.position);
				if (LastDistanse >= 38 && BackGens.Count > 5)BackDestroy();
			}
			if (napravlenie == -1)
			{
				// Mirror of the ladder above, with the roles of FwdGens and BackGens swapped.
				if (FwdGens.Count == 2 && BackGens.Count > 5)
				{
					Destroy(BackGens[BackGens.Count - 1].Instantiated);
					BackGens.Remove(BackGens[BackGens.Count - 1]);
				}
				if (FwdGens.Count == 3 && BackGens.Count >= 5)
				{
					Destroy(BackGens[BackGens.Count - 1].Instantiated);
					BackGens.Remove(BackGens[BackGens.Count - 1]);
				}
				if (FwdGens.Count == 4 && BackGens.Count == 4)
				{
					Destroy(BackGens[BackGens.Count - 1].Instantiated);
					BackGens.Remove(BackGens[BackGens.Count - 1]);
				}
				if (FwdGens.Count == 5 && BackGens.Count == 3)
				{
					Destroy(BackGens[BackGens.Count - 1].Instantiated);
					BackGens.Remove(BackGens[BackGens.Count - 1]);
				}
				if (FwdGens.Count > 5 && BackGens.Count == 2)
				{
					Destroy(BackGens[BackGens.Count - 1].Instantiated);
					BackGens.Remove(BackGens[BackGens.Count - 1]);
				}
				FirstDistanse = Vector3.Distance(FwdGens[FwdGens.Count - 1].Instantiated.transform.position,transform.position);
				if (FirstDistanse <= 38)ForwardGeneration();
				LastDistanse = Vector3.Distance(transform.position,FwdGens[0].Instantiated.transform.position);
				if (LastDistanse >= 210 && FwdGens.Count > 5)ForwardDestroy();
			}
		}
		// Traffic runs only while "pause" reads 0, TRAFFIC is set and the object is moving
		// forward.
		int pause = PlayerPrefs.GetInt("pause");
		if (pause == 0 && TRAFFIC && napravlenie == 1)//всё ниже для вкл. и отк. Traffic 
		{
			// Speed is converted from m/s to km/h; for example, 25 m/s is 90 km/h, which gives
			// 120. At exactly 100, 120, 145, 180 or 210 km/h no branch matches and the previous
			// value stays.
			if(rigidbody.velocity.magnitude * 3.6f <100)speedDistanse = 120;
			if(rigidbody.velocity.magnitude * 3.6f >100 && rigidbody.velocity.magnitude * 3.6f < 120)speedDistanse = 130;
			if(rigidbody.velocity.magnitude * 3.6f >120 && rigidbody.velocity.magnitude * 3.6f < 145)speedDistanse = 140;
			if(rigidbody.velocity.magnitude * 3.6f >145 && rigidbody.velocity.magnitude * 3.6f < 180)speedDistanse = 150;
			if(rigidbody.velocity.magnitude * 3.6f >180 && rigidbody.velocity.magnitude * 3.6f < 210)speedDistanse = 165;
			if(rigidbody.velocity.magnitude * 3.6f >210)speedDistanse = 180;
			if (orientation == 1)// этот блок нужен, что бы понять вперёд едем или назад, чтобы выбрать машину спавн которой, будет ближе к нам
			{
				// Spawn points come from the last piece of the chain picked by orientation alone:
				// children 3 and 4 feed insT, and children 5 and 6 feed insTT.
				trafTL = FwdGens[FwdGens.Count - 1].Instantiated.transform.GetChild(3).gameObject;
				trafTR = FwdGens[FwdGens.Count - 1].Instantiated.transform.GetChild(4).gameObject;
				trafTTL = FwdGens[FwdGens.Count - 1].Instantiated.transform.GetChild(5).gameObject;
				trafTTR = FwdGens[FwdGens.Count - 1].Instantiated.transform.GetChild(6).gameObject;
			}
			if (orientation == -1)
			{
				trafTL = BackGens[BackGens.Count - 1].Instantiated.transform.GetChild(3).gameObject;
				trafTR = BackGens[BackGens.Count - 1].Instantiated.transform.GetChild(4).gameObject;
				trafTTL = BackGens[BackGens.Count - 1].Instantiated.transform.GetChild(5).gameObject;
				trafTTR = BackGens[BackGens.Count - 1].Instantiated.transform.GetChild(6).gameObject;
			}
			// One random prefab index serves both lists in this frame; prefabs tagged "trafficL"
			// use the left point and "trafficR" the right, and any other tag spawns nothing but
			// still clears the flag.
			randTr = Random.Range(0,traffic.Length);
			// FirstDistanse still holds the value from the road block above, so traffic spawns
			// only on frames where the leading end was more than 210 away and no piece was added.
			if (insT.Count == 0 && FirstDistanse > 210) trafgenV = true;
			if (trafgenV == true)
			{
				if (traffic[randTr].tag == "trafficL")
				{
					GameObject  InsTraff = Instantiate(traffic[randTr], trafTL.transform.position,trafTL.transform.rotation) as GameObject;
					TraffGenerated InsTraffGen = new TraffGenerated();
					InsTraffGen.Instantiated = InsTraff;
					insT.Add(InsTraffGen);
				}
				if (traffic[randTr].tag == "trafficR")
				{
					GameObject  InsTraff = Instantiate(traffic[randTr], trafTR.transform.position,trafTR.transform.rotation) as GameObject;
					TraffGenerated InsTraffGen = new TraffGenerated();
					InsTraffGen.Instantiated = InsTraff;
					insT.Add(InsTraffGen);
				}
				trafgenV = false;
			}
			// The next spawn is flagged once the newest car is closer than speedDistanse and is
			// consumed on the next frame. At 150 km/h that gap is 150, so faster driving spawns
			// cars earlier; the distance keeps its last value while the list is empty.
			if (insT.Count > 0)InsDistanceVstrTraff = Vector3.Distance(insT[insT.Count - 1].Instantiated.transform.position,transform.position);
			if (InsDistanceVstrTraff < speedDistanse && FirstDistanse > 210)trafgenV = true;
			if (InsDistanceVstrTraff > speedDistanse)trafgenV = false;
			if (insT.Count > 0)
			{
				// Only the oldest car is checked, so at most one per list is removed each frame,
				// and only once its height drops below 0.78.
				if (insT[0].Instantiated.transform.position.y < 0.78f)
				{
					Destroy(insT[0].Instantiated);
					insT.Remove(insT[0]);
				}
			}
			// Same spawn, flag and removal cycle as insT, using the second pair of spawn points
			// and its own distance and flag.
			if (insTT.Count == 0 && FirstDistanse > 210) trafgen = true;
			if (trafgen == true)
			{
				if (traffic[randTr].tag == "trafficL")
				{
					GameObject  InsTraff = Instantiate(traffic[randTr], trafTTL.transform.position,trafTTL.transform.rotation) as GameObject;
					TraffGenerated InsTraffGen = new TraffGenerated();
					InsTraffGen.Instantiated = InsTraff;
					insTT.Add(InsTraffGen);
				}
				if (traffic[randTr].tag == "trafficR")
				{
					GameObject  InsTraff = Instantiate(traffic[randTr], trafTTR.transform.position,trafTTR.transform.rotation) as GameObject;
					TraffGenerated InsTraffGen = new TraffGenerated();
					InsTraffGen.Instantiated = InsTraff;
					insTT.Add(InsTraffGen);
				}
				trafgen = false;
			}
			if (insTT.Count > 0)InsDistanceTraff = Vector3.Distance(insTT[insTT.Count - 1].Instantiated.transform.position,transform.position);
			if (InsDistanceTraff < speedDistanse && FirstDistanse > 210)trafgen = true;
			if (InsDistanceTraff > speedDistanse)trafgen = false;
			if (insTT.Count > 0)
			{
				if (insTT[0].Instantiated.transform.position.y < 0.78f)
				{
					Destroy(insTT[0].Instantiated);
					insTT.Remove(insTT[0]);
				}
			}

		}
	}
	/// <summary>
	/// Places the chosen prefab at child 1 of the last FwdGens piece. The yaw is taken from that
	/// child, plus 15 for "Road+30" or minus 15 for "Road-30"; for example, an attach yaw of 90
	/// gives 105. Any other tag reuses the previous RotY.
	/// </summary>
	private void ForwardGeneration ()
	{
		GameObject addChildF = FwdGens[FwdGens.Count - 1].Instantiated.transform.GetChild(1).gameObject;
		if (ElementRoad[randRd].tag == "Road0" )RotY = addChildF.transform.rotation.eulerAngles.y;
		if (ElementRoad[randRd].tag == "Road+30")RotY = addChildF.transform.rotation.eulerAngles.y + 15.0f;
		if (ElementRoad[randRd].tag == "Road-30")RotY = addChildF.transform.rotation.eulerAngles.y - 15.0f;
		GameObject Inst = Instantiate(ElementRoad[randRd],
		                              addChildF.transform.position
		                              ,
		                              Quaternion.Euler(0.0f,RotY,0.0f))as GameObject;
		RoadGenerated Insting = new RoadGenerated();
		Insting.Instantiated = Inst;
		FwdGens.Add(Insting);
	}
	private void ForwardDestroy ()
	{
		// Must run before the removal: it makes the piece that becomes FwdGens[0] also
		// BackGens[0], so the lists still share index 0 and BackGens no longer refers to the
		// destroyed piece. This needs at least 2 FwdGens pieces, which the caller's Count > 5
		// check ensures.
		BackGens[0] = FwdGens[1];
		Destroy(FwdGens[0].Instantiated);
		FwdGens.Remove(FwdGens[0]);
	}
	/// <summary>
	/// Mirror of ForwardGeneration using child 2, with the 15 degree offsets reversed, because this
	/// chain grows the other way.
	/// </summary>
	private void BackGeneration ()
	{
		GameObject addChildT = BackGens[BackGens.Count - 1].Instantiated.transform.GetChild(2).gameObject;
		if (ElementRoad[randRd].tag == "Road0" )RotY = addChildT.transform.rotation.eulerAngles.y;
		if (ElementRoad[randRd].tag == "Road+30")RotY = addChildT.transform.rotation.eulerAngles.y - 15.0f;
		if (ElementRoad[randRd].tag == "Road-30")RotY = addChildT.transform.rotation.eulerAngles.y + 15.0f;
		GameObject Inst = Instantiate(ElementRoad[randRd],
		                              addChildT.transform.position
		                              ,
		                              Quaternion.Euler(0.0f,RotY,0.0f))as GameObject;
		RoadGenerated Insting = new RoadGenerated();
		Insting.Instantiated = Inst;
		BackGens.Add(Insting);
	}
	private void BackDestroy ()
	{
		// Keeps index 0 shared in the same way as ForwardDestroy, with the roles of the two lists
		// swapped.
		FwdGens[0] = BackGens[1];
		Destroy(BackGens[0].Instantiated);
		BackGens.Remove(BackGens[0]);
	}
}
