using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ClassPathPoint
{
	public Transform point;
	//номер следующей точки пути
	public int next;
}

/// <summary>
/// A walking path of town men. At the start each point, with the chance (procent) of a man picked
/// from mans, gets a spawn marker (sc_man_collider): the man appears there if the spot is free and
/// walks on to the next point.
/// </summary>
public class sc_path : MonoBehaviour {
	public List<ClassPathPoint> point = new List<ClassPathPoint>();
	public ClassTownMan[] mans;

	void Start () {
		sc_game script_game = GameObject.Find("Game").GetComponent<sc_game>();
		for (int i = 0; i < point.Count; i++) {
			ClassTownMan man = mans[UnityEngine.Random.Range(0, mans.Length)];
			if (UnityEngine.Random.Range(0, 100) >= man.procent)
				continue;
			GameObject marker = new GameObject("man_collider");
			marker.transform.position = point[i].point.position;
			marker.transform.rotation = point[i].point.rotation;
			BoxCollider box = marker.AddComponent<BoxCollider>();
			// above the ground: only a man standing there takes the spot
			box.center = new Vector3(0, 1, 0);
			box.size = new Vector3(0.6f, 1.6f, 0.6f);
			box.isTrigger = true;
			sc_man_collider s_marker = marker.AddComponent<sc_man_collider>();
			s_marker.man = man;
			s_marker.point = point[point[i].next];
			s_marker.script_game = script_game;
			s_marker.script_path = this;
		}
	}
}
