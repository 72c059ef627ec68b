/*
 * Takes key=value arguments. select, turns and pause are parsed as integers and saved in
 * PlayerPrefs; speed (km/h, default 90) and frames (default 1000) steer the loop. It builds the
 * scene, then each frame drives whatever car is tagged Player and runs one engine frame, printing
 * a status line every 50th frame and returning 0 after the last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Plays the engine's part: saves what the menus would (select, turns, pause), builds the scene,
// drives the player's car at speed km/h along its forward and runs the frames, printing every 50th.
public static class Program {

	public static int Main(string[] args)
	{
		Dictionary<string, string> given = new Dictionary<string, string>();
		foreach (string arg in args)
		{
			// An argument with no '=' stores an empty value, which int.Parse or float.Parse
			// rejects with a FormatException if that key is read.
			string[] pair = arg.Split('=', 2);
			given[pair[0]] = pair.Length > 1 ? pair[1] : "";
		}
		foreach (string key in new string[] { "select", "turns", "pause" })
			if (given.ContainsKey(key)) PlayerPrefs.SetInt(key, int.Parse(given[key]));
		float speed = given.ContainsKey("speed") ? float.Parse(given["speed"]) : 90f;
		int frames = given.ContainsKey("frames") ? int.Parse(given["frames"]) : 1000;

		GameObject light = GameScene.Build();
		for (int frame = 1; frame <= frames; frame++)
		{
			// Prefabs are left out of FindWithTag, so on frame 1 this finds nothing; the car is
			// first driven on frame 2, after frame 1 has cloned the chosen one.
			GameObject player = GameObject.FindWithTag("Player");
			if (player != null) GameScene.Drive(player, speed);
			try
			{
				Engine.RunFrame();
			}
			catch (IndexOutOfRangeException) when (frame == 1)
			{
				// Only an IndexOutOfRangeException from frame 1 is read as a missing select; a
				// later one is not caught.
				Console.WriteLine("SozdanieAvto: no car chosen in the garage (select is missing)");
				return 1;
			}
			if (frame % 50 == 0) Console.WriteLine(Line(frame, light));
		}
		return 0;
	}

	static string Line(int frame, GameObject light)
	{
		Generic g = GameObject.FindWithTag("Player").GetComponent<Generic>();
		// The product picks the chain: 1 × 1 or -1 × -1 reads FwdGens, and mixed signs read
		// BackGens.
		List<RoadGenerated> chain = g.napravlenie * g.orientation == 1 ? g.FwdGens : g.BackGens;
		GameObject newest = chain[chain.Count - 1].Instantiated;
		string line = string.Format("frame {0} Km {1:0.000} napravlenie {2} orientation {3} fwd {4} back {5} newest {6} yaw {7:0.0} traffic {8}/{9} light {10:0.0}",
			frame, g.Km, g.napravlenie, g.orientation, g.FwdGens.Count, g.BackGens.Count, newest.tag,
			newest.transform.rotation.eulerAngles.y, g.insT.Count, g.insTT.Count, light.transform.rotation.eulerAngles.y);
		List<TraffGenerated> cars = g.insT.Count > 0 ? g.insT : g.insTT;
		if (cars.Count > 0)
		{
			TrMUVE first = cars[0].Instantiated.GetComponent<TrMUVE>();
			line += string.Format(" | first car skorost {0} gear {1} brake {2}", first.skorost, first.gear, first.brake);
		}
		return line;
	}
}
