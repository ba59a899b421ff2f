/*
 * Pushes rigidbodies on layer 10 sideways, away from x = 0, while they overlap this trigger. They
 * get an acceleration of 26 on entry and 8 on each physics step they stay. Objects at exactly x =
 * 0 go toward negative x.
 */
using UnityEngine;

public class PusherBar : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		if(other.attachedRigidbody && other.gameObject.layer == 10/* item layer*/) {
			if(other.transform.position.x > 0) {
				other.attachedRigidbody.AddForce(Vector3.right * 26, ForceMode.Acceleration);
			} else {
				other.attachedRigidbody.AddForce(-Vector3.right * 26, ForceMode.Acceleration);
			}	
		}
	}
	//keep force
	void OnTriggerStay(Collider other) {
		if(other.attachedRigidbody && other.gameObject.layer == 10/* item layer*/) {
			if(other.transform.position.x  > 0) {
				other.attachedRigidbody.AddForce(Vector3.right * 8, ForceMode.Acceleration);
			} else {
				other.attachedRigidbody.AddForce(-Vector3.right * 8, ForceMode.Acceleration);
			}	
		}			
	}
}
