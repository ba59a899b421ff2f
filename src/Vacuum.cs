/*
 * Pulls every rigidbody in this trigger toward this object's position with a force of magnitude 10
 * on each physics step it stays inside.
 */
using UnityEngine;

public class Vacuum : MonoBehaviour {

    void OnTriggerStay(Collider other)
    {
          if(other.attachedRigidbody)
          {
            //中心点を求めて吸入力の方向を求める
            Vector3 vv = (other.transform.position - transform.position);
            other.attachedRigidbody.AddForceAtPosition(-10*(vv.normalized), transform.position);
          }
    }
}
