/*
 * Swings this object about its local z axis. A coroutine starts a cycle whenever one isn't
 * running, and Update animates it.
 */
using UnityEngine;
using System.Collections;

public class Hane : MonoBehaviour {
	
	public float close_time=10;
	private float local_start_time;
	private bool open_flag=false;
	public float open_deg=70;
	// Use this for initialization
	IEnumerator Start () {
		while(true){//自動で、フラグを建てる
			if(!open_flag){
				// Idle is rechecked after a one second wait before a new cycle starts.
				yield return new WaitForSeconds(1.0f);
				if(!open_flag){
					startChecker();	
				}
			}
			yield return new WaitForSeconds(1.0f); 
		}
	}
	
	private void startChecker(){
		local_start_time=0;
		open_flag=true;
	}
	
	// Update is called once per frame
	void Update () {
		if(open_flag){
			float local_deg=0;
			float local_diff=1.0f;
		
			// Each phase lasts local_diff seconds: open, hold, then close. At 2.5 s with open_deg
			// 70, the angle is 70-0.5*70=35. After 3 s the flag clears and the angle is set to 0.
			if(local_start_time<local_diff){
				local_deg=local_start_time/local_diff*open_deg;
			}else
			if(local_start_time<local_diff*2){
				local_deg=open_deg;
			}else
			if(local_start_time<local_diff*3){
				local_deg=open_deg-(local_start_time/local_diff-2)*open_deg;
			}else{
				open_flag=false;
			}
			transform.localEulerAngles=new Vector3(0,0,local_deg);
			local_start_time+=Time.deltaTime;
		}
	}
}
