/*
 * Spends points from Score to spawn coins, and opens the help panel, a paged enemy list and the
 * shop. Each press of the wide button costs one point and drops a vcoin instance at an x position
 * taken from the mouse. The help and list buttons pause the game by setting Time.timeScale to 0,
 * and panel_type then chooses which close and paging buttons OnGUI draws. Closing a panel sets
 * timeScale back to 1 and raises panel_closed.
 */
using UnityEngine;
using System;
using System.Collections;


public class Mouse : MonoBehaviour {
	public Transform vcoin;
	public GUISkin skin;
	public GUIStyle helpStyle;
	public GUIStyle helpCloseStyle;
	public GUIStyle enemyStyle;
	public GUIStyle enemyCloseStyle;
	public GUIStyle enemyUpStyle;
	public GUIStyle enemyDownStyle;
	public GUIStyle shopStyle;
	
	private float pass_time;
	private Score score;
	private int panel_type;
	private int enemy_page_no;
	private bool panel_closed;
	
	void Start () {
		score = (Score)GameObject.Find("/Score").GetComponent("Score");
	}
	
	// Update is called once per frame
	void Update () {
		panel_closed = false;
	}

	/// <summary>
	/// Coroutine that spawns a vcoin every 0.1 seconds at a random x in [-4, 4] while score is set,
	/// without spending any points.
	/// </summary>
	private IEnumerator testcoin(){
		while(true) {
			if(score){
				Transform coin = Instantiate(vcoin, new Vector3(UnityEngine.Random.Range(-4.0f, 4.0f), 13.5f, 4.0f), Quaternion.Euler(90, 0, 0)) as Transform;
				((Coin)coin.GetComponent("Coin")).startRandam();
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	void OnGUI() {
		pass_time += Time.deltaTime;
		GUI.skin = skin;
			if(Time.timeScale != 0){
				// panel_closed keeps the Escape press that just closed a panel from also quitting.
				// GetKeyDown stays true for the whole frame and OnGUI can run several times in it,
				// but Update clears the flag only on the next frame.
				if(Input.GetKeyDown("escape") && !panel_closed){
					Application.Quit();
				}
				if(score){
					if(score.GetPoint() == 0) {
						string str = score.PassZeroMilli();
						GUI.Label(new Rect(0, Screen.height - 70 - 100, Screen.width, 70),
							"The more coins in after "
							+ str);
					} else {
						if(GUI.Button (
								new Rect(0, Screen.height - 70 - 100, Screen.width, 70),
								"Push Insert Coin!!")
							) {
							if(score.addPoint(-1)) {
								float coins_rand_max = 4.0f;
								// rate runs from 0 at the left edge to 1 at the right and maps to
								// x = 8 * rate - 4, so a press at mid-screen gives x = 0 and one
								// at the right edge gives x = 4.
								float rate = Input.mousePosition.x / Screen.width;
								Transform coin 
									= Instantiate(vcoin,
										new Vector3(
											(coins_rand_max * 2) * rate - (coins_rand_max * 1),
											13.5f, 4.0f),
										Quaternion.Euler(90, 0, 0))
									as Transform;
								((Coin)coin.GetComponent("Coin")).startRandam();
								pass_time = 0;
							}
						}
					}
				}
				if(GUI.Button(new Rect(Screen.width - 44, 0, 44, 44), string.Empty, helpStyle)) {
					GameObject.Find("Help").renderer.enabled = true;
					Time.timeScale = 0;
					panel_type = 1;
				}
				if(GUI.Button(new Rect(Screen.width - 44, 44, 44, 44), string.Empty, enemyStyle)) {
					GameObject.Find("ListPanel").renderer.enabled = true;
					GameObject.Find("EnemyList").GetComponent<EnemyList>().renderLevel(0);
					Time.timeScale = 0;
					enemy_page_no = 0;
					panel_type = 2;
				}
				if(GUI.Button(new Rect(Screen.width - 44, 88, 44, 44), string.Empty, shopStyle)) {
					ShopPanel.CreatePanel();
				}
			} else  if(panel_type == 1) {
				if(GUI.Button(new Rect(Screen.width - 44, 0, 44, 44), string.Empty, helpCloseStyle) || Input.GetKeyDown("escape")) {
					GameObject.Find("Help").renderer.enabled = false;
					Time.timeScale = 1;
					panel_closed = true;
				}
				
			} else if(panel_type == 2) {
				if(GUI.Button(new Rect(Screen.width - 44, 44, 44, 44), string.Empty, enemyCloseStyle) || Input.GetKeyDown("escape")) {
					GameObject.Find("ListPanel").renderer.enabled = false;
					GameObject.Find("EnemyList").GetComponent<EnemyList>().removeEnemys();
					Time.timeScale = 1;
					panel_closed = true;
				}
				// Pages start at offset enemy_page_no * 20, and the up button is hidden on page 0
				// and the down button on page 3, so offsets run 0, 20, 40 and 60.
				if(enemy_page_no != 0) {
					if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height / 16f), string.Empty, enemyUpStyle)) {
						enemy_page_no--;
						GameObject.Find("EnemyList").GetComponent<EnemyList>().renderLevel(enemy_page_no * 20);
					}
				}
				if(enemy_page_no != 3) {
					if(GUI.Button(new Rect(0, Screen.height - Screen.height / 4f, Screen.width, Screen.height / 16f), string.Empty, enemyDownStyle)) {
						enemy_page_no++;
						GameObject.Find("EnemyList").GetComponent<EnemyList>().renderLevel(enemy_page_no * 20);
					}
				}
			}
		
	}
}
