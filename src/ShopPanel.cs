/*
 * Shows a coin purchase menu as GUI buttons over a panel created in front of the main camera.
 * CreatePanel spawns the panel from Resources and resets the static selectType, which callers read
 * through GetStatus: 1 after a pack button, -1 after Cancel. Choosing a pack hides the panel,
 * waits for the confirm dialog, then either requests the product from the billing plugin and
 * destroys the panel, or moves it back into view.
 */
using UnityEngine;
using System.Collections;

public class ShopPanel : MonoBehaviour {
    public GUIStyle okStyle;
    public GUIStyle ngStyle;
    string ok="Yes";
    string ng="No";
    TextMesh titleMesh;
    
    public static int selectType = 0;//1:支払う,-1:支払わない
    
	// Use this for initialization
	void Start () {
        selectType = 0;
        
        TextMesh[] texts = transform.GetComponentsInChildren<TextMesh>();
        foreach(TextMesh te in texts)
            te.renderer.material.color = Color.white;
	}
	
    public static Transform CreatePanel()
    {
        
        GameObject panel = Instantiate(Resources.Load("ShopPanel",typeof(GameObject))) as GameObject;
        // Parented 3 units in front of the camera with no local rotation, so the panel follows the
        // view.
        panel.transform.parent = Camera.main.transform;
        panel.transform.localPosition = Vector3.forward*3;
        panel.transform.localEulerAngles = Vector3.zero;
        selectType = 0;
        
        return panel.transform;
    }
    
    public static int GetStatus()
    {
        return selectType;
    }
    
	// Update is called once per frame
	void Update () {
	    
	}

	void OnGUI()
	{
	        // Widths are fractions of screen height, so buttons scale with height; rows start at
	        // -2.5 spans and step 1.5, so Cancel lands at 3.5 spans, 17.5% of the height below
	        // centre.
	        float button_height = 0.065f;
	        float button_width = 0.43f;
	        float span = 0.05f;
	        float unit_height = Screen.height;

	        float y_mul = -2.5f;
	        
	        // Parallel arrays: index i pairs a coin count with its price, and the product id is
	        // built from the count, such as "coins_500".
	        string[] cns = {"100","500","1000","100000"};
	        string[] pri = {"100","450","777","10000"};

	        for(int ii=0; ii<cns.Length; ii++)
	        {
	            if(GUI.Button(new Rect(Screen.width/2f-(unit_height*(button_width/2)), Screen.height/2f+(Screen.height*span*(y_mul)), unit_height*button_width, Screen.height*button_height), cns[ii]+"Coins / "+pri[ii]+"JPY" , okStyle)) {
	                selectType = 1;
	                StartCoroutine("buyWait", int.Parse(cns[ii]));
	            }
	            y_mul+= 1.5f;
	        }

	        
	        if(GUI.Button(new Rect(Screen.width/2f-(unit_height*(button_width/2)), Screen.height/2f+(Screen.height*span*(y_mul)), unit_height*button_width, Screen.height*button_height), "Cancel" , ngStyle)) {
	            selectType = -1;
	            DestryMe();
	        }
	}

    IEnumerator buyWait(int coin_num) {
        Vector3 tempPos = transform.localPosition;
        // Moved 100 units behind the camera to hide it during the dialog; the saved position
        // restores it on cancel.
        transform.localPosition = Vector3.forward*-100;
        
        DialogPanel.CreateConfirm("Buy "+coin_num+" Coins ?", "Buy", "Cancel");
        while(true){
            if(DialogPanel.GetStatus() != 0) break;
            yield return 0;
        }

        if(DialogPanel.GetStatus() > 0) {
            RRInappBillingPluginKit.BuyProduct("coins_"+coin_num);
            DestryMe();
        }
        else {
            transform.localPosition = tempPos;
        }

        yield break;
    }
    	
	public void DestryMe()
	{
	    Destroy(gameObject);
    }
}
