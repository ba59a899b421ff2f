/*
 * On start, tweens the object to y = 5 over two seconds, then destroys it through the free
 * callback.
 */
using UnityEngine;
using System.Collections;

public class PointPanel1 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Hashtable h = iTween.Hash(
			"y", 5.0f,
			"time", 2.0f,
			"oncomplete", "free"
			);
		iTween.MoveTo(gameObject, h);
	}
	
	void free() {
		GameObject.Destroy(gameObject);
	}
}
