using UnityEngine;

public class NumberOwner : MonoBehaviour {
	public NumberPanel[] panels;
	/**
		control panel is alive visible or not visible
	*/
	public bool hideFlag = false;
	
	// Use this for initialization
	void Start () {
	}

		
	/**
		set Score string
		return panel num
	*/
	public int renderScore(int score) {
		int panel_num = 0;
		for(int ii=panels.Length-1;ii>=0;ii--) {	//reverse order
			if(hideFlag && score == 0) {
				panels[ii].show(false);
			}else {
				panels[ii].show(true);
				panels[ii].setNo(score % 10);
				score = Mathf.FloorToInt(score / 10);
				panel_num++;
			}
		}
		return panel_num;
	}
}
