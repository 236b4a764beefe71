using UnityEngine;

public class FollowingCubeNav : MonoBehaviour {

	public float distance;
	public Transform cube;
	public  GameObject megatron;
	public UnityEngine.AI.NavMeshAgent nav;
	public bool trafficstop;
	public float rayheight = 10f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Retargets the agent every frame so it keeps following cube as it moves.
			this.GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = cube.position;
	}

			
	}
