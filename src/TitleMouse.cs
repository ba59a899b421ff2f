/*
 * Draws the title screen buttons and loads the "coin" scene once start_flag is set. When a save
 * exists under the PlayerPrefs key "num", it also offers Continue, which sets the static
 * continue_flag that Score reads to decide whether to Load. The new-start button first asks for
 * confirmation.
 */
using UnityEngine;
using System.Collections;

public class TitleMouse : MonoBehaviour {
	public GUIStyle startStyle;
	public GUIStyle continueStyle;
    public GUIStyle moreStyle;

    bool hassave;
    /// <summary>
    /// Static so that it is still set after the scene load, when Score reads it.
    /// </summary>
    static public bool continue_flag = false;
    
    bool start_flag = false;
    bool confirm_flag = false;
    
	// Use this for initialization
	void Start () {
        hassave = PlayerPrefs.HasKey("num");
	}
	
    // Update is called once per frame
    void Update()
    {
        if(start_flag)
        {
            GameObject.Find("LoadingPanel").renderer.enabled = true;
            UnityEngine.Application.LoadLevel("coin");
        }

        if(Input.GetKeyDown(KeyCode.Escape)) Application.Quit();

    }
        
	void OnGUI()
	{
        // Buttons are hidden once a start is chosen and while the confirm dialog is open.
        if(!start_flag && !confirm_flag)
        {
            float xr = 0.15f;
            float nx = Screen.width*xr;
            float nw = Screen.width*(1f-xr*2);
            float nh = 0.125f*nw;
            
            if(hassave)
            {
                // With a save, New Start moves one button height lower so Continue can sit above
                // it.
                if(GUI.Button(new Rect(nx,Screen.height*0.59f+nh,nw,nh), string.Empty, startStyle))
                    StartCoroutine("confirmWait");
                if(hassave && GUI.Button(new Rect(nx,Screen.height*0.56f,nw,nh), string.Empty, continueStyle))
                {
                    continue_flag = true;
                    start_flag = true;
                }
            }
            else
            {
                if(GUI.Button(new Rect(nx,Screen.height*0.59f,nw,nh), string.Empty, startStyle))
                    start_flag = true;
            }
            if(GUI.Button(new Rect(nx,Screen.height*0.74f,nw,(nh*1.55f)), string.Empty, moreStyle))
            {
                Application.OpenURL("market://search?q=pub:Example+Studio");
            }
        }
	}
    
    IEnumerator confirmWait() {
        confirm_flag = true;
        DialogPanel.CreateConfirm("Reset! And New Start??", "OK", "Cancel");
        while(true){
            if(DialogPanel.GetStatus() != 0) break;
            yield return 0;
        }

        // Confirming leaves continue_flag false, so Score skips Load and seeds a fresh field; the
        // old save stays until the next Save overwrites it.
        if(DialogPanel.GetStatus() > 0) {
            confirm_flag = false;
            start_flag = true;
        }
        else {
            confirm_flag = false;
        }

        yield break;
    }
}
