/*
 * Every half second, once the ball crosses z=0 it is pushed toward negative z with force 200. It
 * keeps being pushed afterward, since z_flag never resets.
 */
using UnityEngine;
using System.Collections;

public class MetaBall : MonoBehaviour {
	
	private bool z_flag=false;
	// Use this for initialization
	IEnumerator Start () {
		while(true){
			if(transform.position.z>0){
				z_flag=true;
			}
			if(z_flag){
				rigidbody.AddForce(Vector3.forward*-200);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

}
