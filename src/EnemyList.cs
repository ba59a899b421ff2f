/*
 * Rebuilds a 4x5 grid of EnemyPanel portraits for the 20 levels after start_level, clearing the
 * old grid first. Levels at or beyond RandCamera's level (capped at 100) get level 0 and stay
 * untextured.
 */
using UnityEngine;

public class EnemyList : MonoBehaviour {
	
	public Transform venemy;
	// Use this for initialization
	void Start () {
		
	}
	public void renderLevel(int start_level){
		removeEnemys();
		RandCamera r_camera=GameObject.Find("TerrainCamera").GetComponent<RandCamera>();
		int local_level=r_camera.getLevel();
		if(local_level>100){
			local_level=100;
		}
		for(int i=0;i<20;i++){
			int show_level=start_level+i+1;
			Transform l_trans=(Transform)Instantiate(venemy);
			l_trans.parent=this.transform;
			l_trans.localEulerAngles=new Vector3(270,0,0);
			// Column i%4 steps 0.28 from -0.43 and row i/4 steps down 0.3 from 0.8; i=5 lands at
			// (-0.15, 0.5, -1).
			l_trans.localPosition=new Vector3(i%4*0.28f-0.43f,-Mathf.FloorToInt(i/4)*0.3f+0.8f,-1.0f);
			Debug.Log(show_level);
			// With >=, the reached level itself stays blank; with level 7 and start_level 0, only
			// levels 1 to 6 show.
			if(show_level>=local_level){
				l_trans.GetComponent<EnemyPanel>().setLevel(0);
			}else{
				l_trans.GetComponent<EnemyPanel>().setLevel(show_level);
			}
		}
	}
	public void removeEnemys(){
		EnemyPanel[] panels=this.gameObject.GetComponentsInChildren<EnemyPanel>();
		Debug.Log(panels.Length);
		for(int i=0;i<panels.Length;i++){
			Destroy(panels[i].gameObject);
		}
		Resources.UnloadUnusedAssets();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI(){
		
	}
}
