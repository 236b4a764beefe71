/*
 * Every spawnTime seconds, starting after one interval, creates the heli prefab at a random spawn
 * point, using that point's position and rotation.
 */
using UnityEngine;

public class HeliSpawn : MonoBehaviour {

	public GameObject heli;
	public Transform[] spawnPoints;
	public float spawnTime = 3f;
	void Start () {

		InvokeRepeating ("Spawn", spawnTime, spawnTime);


	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Spawn ()
	{

		int spawnPointIndex = Random.Range (0, spawnPoints.Length);

		Instantiate (heli, spawnPoints [spawnPointIndex].position, spawnPoints [spawnPointIndex].rotation);



	}


}
