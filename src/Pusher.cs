using UnityEngine;

public class Pusher : MonoBehaviour {
	Vector3 first;
	
	// Use this for initialization
	void Start () {
		first = this.transform.position;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		rigidbody.MovePosition(new Vector3(first.x, first.y, first.z + 1 * Mathf.Sin(Time.fixedTime / 1)));
	}
}
