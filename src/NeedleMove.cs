/*
 * Swings the object around its start position on each axis independently, by moveVector times
 * sin(fixedTime × speedVector) for that axis. A zero component keeps that axis still.
 */
using UnityEngine;

public class NeedleMove : MonoBehaviour {
	Vector3 first;
	public Vector3 moveVector = new Vector3(0, 0, 0);
	public Vector3 speedVector = new Vector3(0, 0, 0);
	// Use this for initialization
	void Start () {
		first = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.position = new Vector3(first.x + moveVector.x * Mathf.Sin(Time.fixedTime * speedVector.x),
					first.y + moveVector.y * Mathf.Sin(Time.fixedTime * speedVector.y),
					first.z + moveVector.z * Mathf.Sin(Time.fixedTime * speedVector.z));
	}
}
