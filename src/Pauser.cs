/*
 * Stores transform position and euler angles, plus rigidbody velocity and angular velocity, as
 * separate floats under short keys in a SerializationInfo. Rigidbody values are stored only when a
 * rigidbody is present, and SetObjectData writes all values back.
 */
using UnityEngine;
using System.Runtime.Serialization;

public class Pauser : MonoBehaviour, ISerializable {
	
	// Use this for initialization
	void Start () {
	}

	public void GetObjectData (
		SerializationInfo info,
	    StreamingContext ctxt) {
		if(transform){
			info.AddValue("psx", transform.position.x);
			info.AddValue("psy", transform.position.y);
			info.AddValue("psz", transform.position.z);
			info.AddValue("eax", transform.eulerAngles.x);
			info.AddValue("eay", transform.eulerAngles.y);
			info.AddValue("eaz", transform.eulerAngles.z);
		}
		if(rigidbody){
			info.AddValue("vcx", rigidbody.velocity.x);
			info.AddValue("vcy", rigidbody.velocity.y);
			info.AddValue("vcz", rigidbody.velocity.z);
			info.AddValue("evx", rigidbody.angularVelocity.x);
			info.AddValue("evy", rigidbody.angularVelocity.y);
			info.AddValue("evz", rigidbody.angularVelocity.z);
		}
	}
	public void SetObjectData (
		SerializationInfo info,
		StreamingContext ctxt) {
			// Reads all twelve keys, so info must come from GetObjectData on an object that had a
			// rigidbody.
			transform.position = new Vector3(info.GetSingle("psx"),info.GetSingle("psy"),info.GetSingle("psz"));
			transform.eulerAngles = new Vector3(info.GetSingle("eax"),info.GetSingle("eay"),info.GetSingle("eaz"));
			rigidbody.velocity = new Vector3(info.GetSingle("vcx"),info.GetSingle("vcy"),info.GetSingle("vcz"));
			rigidbody.angularVelocity = new Vector3(info.GetSingle("evx"),info.GetSingle("evy"),info.GetSingle("evz"));
	}
}
