/*
 * Gives a coin one random push and spin on its first drop. startRandam() gives it now,
 * cancelFrist() cancels it, and a coin for which neither was called gets it in Start.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	private bool first_flag = true;

	void Start () {
		if(first_flag) {
			startRandam();
		}
	}

	public void startRandam() {
		first_flag = false;
		rigidbody.AddForce(new Vector3(Random.Range(-50f, 50f), 0, Random.Range(-50f, 50f)));
		rigidbody.angularVelocity = new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), Random.Range(-5f, 5f));
	}

	public void cancelFrist() {
		first_flag = false;
	}
}
