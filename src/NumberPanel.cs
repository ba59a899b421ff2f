using UnityEngine;

public class NumberPanel : MonoBehaviour {
	private int panel_no = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	public int getNo() {
		return(panel_no);
	}
	public void setNo(int no) {
		panel_no = no;
		Material mat = renderer.material;
		mat.mainTextureOffset = new Vector2(mat.mainTextureOffset.x, mat.mainTextureScale.y*panel_no);
	}
	/**
		show|hide this panel
	*/
	public void show(bool show) {
		renderer.enabled = show;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
