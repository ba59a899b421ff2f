/*
 * Moves the camera and chara across CellMaker's cells, one cell per second. Start waits for cells,
 * then steps now_no toward the target no, consuming amounts queued by addNo. On arrival it hands
 * the cell's items to Score. A boss cell ends the move, and setBoss counts the boss, which halts
 * stepping until killBoss brings boss_num back to 0 and raises the level. getSaveStr and
 * setSaveStr save and restore the position, level and queue.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class RandCamera : MonoBehaviour {
	public Transform cells;
	public Score score;
	public Transform chara;
	private CellMaker cellmaker;
	private int no;
	private int now_no;
	private Queue plus_nos = new Queue();
	private int boss_num = 0;
	private NumberOwner levelOwner;
	private NumberOwner nextOwner;
	private int level = 1;
	private bool inited_flag = false;
	
	// Use this for initialization
	IEnumerator Start () {
		while(true) {
			cellmaker = (CellMaker)cells.GetComponent("CellMaker");
			if(cellmaker && cellmaker.Count() > 0){
				break;
			}
			yield return 0;
		}
		levelOwner = (NumberOwner)GameObject.Find("LevelPanel").GetComponent("NumberOwner");
		setLevel(level);
		nextOwner = (NumberOwner)GameObject.Find("NextPanel").GetComponent("NumberOwner");
		drawNext();
		inited_flag = true;

		Transform cell = cellmaker.getCell(now_no % cellmaker.Count());
		lookCell(cell);
		while(true) {
		 	if(boss_num == 0) {
				// Cells are compared modulo Count(). At the target, the next queued amount is
				// added to no. From now_no 3 with a queued 2, the camera makes two one-second
				// steps, 3 to 4 to 5, then hands out the items at 5.
				if(now_no % cellmaker.Count() != no % cellmaker.Count()
				 	|| plus_nos.Count > 0) {	//get cell
					if(now_no % cellmaker.Count() == no % cellmaker.Count()) {
						no += (int)plus_nos.Dequeue();
					}
					now_no += no - now_no > 0 ? 1 : -1;
					cell = cellmaker.getCell(now_no % cellmaker.Count());
					lookCell(cell);
					Debug.Log(now_no + ", " + cellmaker.getItem(now_no));
					// A boss cell ends the move early: it becomes the target and all queued moves
					// are dropped.
					if(cellmaker.isBoss(now_no)) {
						no = now_no; //break on boss
						plus_nos.Clear();
					}
					if(now_no % cellmaker.Count() == no % cellmaker.Count()) {
						yield return new WaitForSeconds(1.0f);
						for(int ii=0;ii<cellmaker.getItemNum(no);ii++) {
							Transform boss = score.addItem(cellmaker.getItem(no));
							if(cellmaker.isBoss(no)) {
								setBoss(boss);
							}
						}
					}else {
						yield return new WaitForSeconds(1.0f);
					}
					drawNext();
				} else {
					yield return new WaitForSeconds (1.0f);
				}
			 } else {
			 	yield return new WaitForSeconds (1.0f);
			 }
			 System.GC.Collect(); //work around for low memory
		}
	}
	
	public bool isInited() {
		return(inited_flag);
	}
	
	public int getBossNo() {
		return(cellmaker.getBossNo());
	}
	
	public void setBoss(Transform boss) {
		// Boss mass grows with level: level 4 gives 4 * 0.5 + 5 = 7.
		boss.rigidbody.mass = level * 0.5f + 5.0f ;
		boss_num++;
		drawNext();
	}
	
	/// <summary>
	/// Puts the camera 4 units from the cell toward its yaw plus 110 degrees, with getHeight raised
	/// to at least the cell's y. chara is set 0.5 units off the cell and turned to its yaw. Every
	/// tween lasts one second, matching the waits in Start.
	/// </summary>
	private void lookCell(Transform cell) {
		//look cell
		float x = Mathf.Cos((cell.eulerAngles.y + 110) * Mathf.Deg2Rad) * 4;
		float y = Mathf.Sin((cell.eulerAngles.y + 110) * Mathf.Deg2Rad) * 4;
		float yy = cellmaker.getHeight(cell.position.x + x, cell.position.z + y);
		if(yy < cell.position.y ) {
			yy = cell.position.y;
		}
		Hashtable h
		 = iTween.Hash("x", cell.position.x + x,
					"y", cell.position.y + yy + 1,
		 			"z", cell.position.z - y,
					"looktarget", cell.position,
					"time", 1.0f,
		 			"looktime", 1.0f);
		iTween.MoveTo(this.gameObject, h);
		//move chara
		x = Mathf.Cos((cell.eulerAngles.y + 90) * Mathf.Deg2Rad) * 0.5f;
		y = Mathf.Sin((cell.eulerAngles.y + 90) * Mathf.Deg2Rad) * 0.5f;
		h = iTween.Hash("x", cell.position.x - x,
						"y", cell.position.y  + 1,
					"z", cell.position.z + y,
					"time", 1.0f);
		iTween.MoveTo(chara.gameObject, h);
		
		h = iTween.Hash("y", cell.eulerAngles.y,	
					"time", 1.0f);
		iTween.RotateTo(chara.gameObject, h);
	}
	
	public string getString() {
		return("no:" + no + " now_no:" + now_no + " cnt:" + plus_nos.Count);
	}
		 
	public void setLevel(int level) {
		this.level = level;
		if(levelOwner) {
			// LevelStr moves 0.6 left per digit shown, e.g. -1.2 for two digits.
			GameObject.Find("LevelStr").transform.localPosition = 
				new Vector3(levelOwner.renderScore(level)* -0.6f, 0, 0);
		}
	}
	
	public int getLevel() {
		return(level);
	}

	
	public void drawNext() {
		int boss_cell_no = cellmaker.nextBossNo(now_no, getBossNum() == 0);
		int panel_num = nextOwner.renderScore(boss_cell_no);
		// renderScore shows no digits for 0 when hideFlag is set, and then EnemyStr replaces
		// NextStr. Otherwise NextStr sits at -0.4 per digit minus 0.4, e.g. -1.2 for two digits.
		if(panel_num == 0) {
			GameObject.Find("EnemyStr").renderer.enabled=true;
			GameObject.Find("NextStr").renderer.enabled=false;
		} else {
			GameObject.Find("EnemyStr").renderer.enabled=false;
			GameObject.Find("NextStr").renderer.enabled=true;
			GameObject.Find("NextStr").transform.localPosition =
				new Vector3(panel_num * -0.4f - 0.4f, 0, 0);
		}
	}

	public void addNo(int plus_no) {
		plus_nos.Enqueue(plus_no);
	}
	
	public int getBossNum() {
		return(boss_num);
	}
	/**
		boss kill Item out
	*/
	public int killBoss() {
		boss_num--;
		if(boss_num < 0) {
			boss_num=0;
		}
		if(boss_num == 0) {
			//not bossleft, distribute Item
			score.addItem(7);
			score.addItem(8);
			score.addItem(9);
			score.addItem(10);
			// This is checked before the increment, so clearing level 100, 200 and so on starts
			// the reward run.
			if(level % 100 == 0) {
				StartCoroutine("finalKillBoss");
			}
			setLevel(level + 1);
		}
		drawNext();
		return boss_num;
	}
	private IEnumerator finalKillBoss() {
			// Makes 1000 passes 0.05 seconds apart, about 50 seconds, each adding one coin. Every
			// tenth pass also adds an item in the cycle 7, 8, 9, 10, 100 items in all.
			for(int ii=0;ii<1000;ii++) 
			{
				if(ii % 10 == 0) {
					score.addItem(ii / 10 % 4 + 7);
				}
				score.addCoin(1);
				yield return new WaitForSeconds(0.05f);
			}
	}
	
	public string getSaveStr() {
		string str = string.Empty;
		// The string holds no, now_no, level, the queue length, then each queued amount, e.g.
		// "5,3,2,2,1,4".
		str += no + "," + now_no  + "," + level + "," + plus_nos.Count;
		object[] v= plus_nos.ToArray();
		for(int ii=0;ii<plus_nos.Count;ii++) {
			str += "," + v[ii];
		}
		return(str);
	}
	/**
		return next index
	*/
	public int setSaveStr(string[] datas, int offset) {
		// Reads the fields in getSaveStr's order and returns the index after the last one. It uses
		// nextOwner and cellmaker, so isInited() must be true.
		no = int.Parse(datas[offset++]);
		now_no = int.Parse(datas[offset++]);
		setLevel(int.Parse(datas[offset++]));
		drawNext();
		int plus_nos_cnt = int.Parse(datas[offset++]);
		for(int ii=0;ii<plus_nos_cnt;ii++) {
			addNo(int.Parse(datas[offset++]));
		}
		Transform cell = cellmaker.getCell(now_no % cellmaker.Count());
		lookCell(cell);
		return offset;
	}
	
}
