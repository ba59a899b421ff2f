/*
 * Marks every item: item_no is its index in Score.Balls, used_flag is set when it falls into the
 * pocket. A used item removes its object; a used boss is killed on the board first.
 */
using UnityEngine;

public class CoinChecker : MonoBehaviour {
	public int item_no = 0;
	public bool used_flag = false;

	void Update () {
		if(used_flag) {
			RandCamera randCamera = GameObject.Find("TerrainCamera").GetComponent<RandCamera>();
			if(item_no == randCamera.getBossNo()) {
				randCamera.killBoss();
			}
			Destroy(gameObject);
		}
	}
}
