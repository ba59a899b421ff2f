/*
 * Shows a yes/no dialog in front of the main camera and reports the choice through the static
 * selectType, which callers poll with GetStatus. The value is 0 while pending, 1 for the left
 * button and -1 for the right. Either button destroys the panel. The value is static, so every
 * panel shares one answer.
 */
using UnityEngine;

public class DialogPanel : MonoBehaviour {
	
	public GUIStyle okStyle;
	public GUIStyle ngStyle;
	private TextMesh titleMesh;
	private string title="OK?";
	private string ok="Yes";
	private string ng="No";
	
	public static int selectType=0;
	// Use this for initialization
	void Start () {
		selectType=0;
		TextMesh[] mesh=transform.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh m in mesh){
			m.renderer.material.color=Color.white;
		}
		titleMesh=transform.Find("Title").GetComponent<TextMesh>();
		titleMesh.text=title;
	}
	
	public static Transform CreateConfirm(string title,string ok,string ng){
		// Loads the "DialogPanel" prefab from Resources and parents it to the camera 3 units
		// ahead, so it follows the view.
		GameObject panel=(GameObject)GameObject.Instantiate(Resources.Load("DialogPanel",typeof(GameObject)));
		panel.transform.parent=Camera.main.transform;
		panel.transform.localPosition=Vector3.forward*3;
		panel.transform.localEulerAngles=Vector3.zero;
		// Cleared here as well as in Start, so a poll made before Start runs doesn't see the
		// previous answer.
		selectType=0;
		// Runs before Start, so Start shows the caller's title instead of the default.
		panel.GetComponent<DialogPanel>().SetTitle(title,ok,ng);
		return panel.transform;
	}
	public static int GetStatus(){
		return selectType;
	}
	
	public void SetTitle(string title,string ok,string ng){
		this.title=title;
		this.ok=ok;
		this.ng=ng;
	}
	// Update is called once per frame
	void Update () {
		if(titleMesh){
			titleMesh.text=title;	
		}
	}
	
	void OnGUI(){
		float gap_width=0.015f;
		float button_height=0.05f;
		float button_width=0.15f;
		float button_offset=0.05f;
		// Sizes scale with screen height: at 1080 high, each button is 162 by 54 px, 54 px below
		// center, with 16.2 px either side of center.
		float unit_height=Screen.height;
		
		if(GUI.Button(new Rect(Screen.width/2f-unit_height*(gap_width+button_width),Screen.height/2f+Screen.height*button_offset,unit_height*button_width,Screen.height*button_height),ok,okStyle)){
			selectType=1;
			DestryMe();
		}
		if(GUI.Button(new Rect(Screen.width/2f+unit_height*gap_width,Screen.height/2f+Screen.height*button_offset,unit_height*button_width,Screen.height*button_height),ng,ngStyle)){
			selectType=-1;
			DestryMe();
		}
	}
	
	public void DestryMe(){
		Destroy(gameObject);
	}
	
}
