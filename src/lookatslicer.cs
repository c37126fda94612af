using UnityEngine;

public class lookatslicer : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

		// Once reached, lookup stops and the last found target stays.
		if (Pingpong.isReached == false) {
			target = GameObject.FindGameObjectWithTag("destination").transform;
		}

		transform.LookAt (target.transform);
	
	}
}
