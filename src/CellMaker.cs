/*
 * Lays the board on Start: cell_num cells as child transforms, each two units on from the last
 * along a heading that turns at random (the cell's eulerAngles.y). Every boss_span-th cell holds
 * the boss (item boss_no) once, every other cell 1-3 of a coin or a ball. Cell numbers wrap.
 */
using UnityEngine;
using System.Collections.Generic;

public class CellMaker : MonoBehaviour {
	public int cell_num = 50;
	public int boss_span = 10;
	public int boss_no = 15;
	private List<Transform> cells = new List<Transform>();
	private List<int> items = new List<int>();
	private List<int> item_nums = new List<int>();

	void Start () {
		Vector3 pos = Vector3.zero;
		float heading = 0;
		for(int ii = 0; ii < cell_num; ii++) {
			Transform cell = new GameObject("Cell" + ii).transform;
			cell.parent = transform;
			cell.localPosition = pos;
			cell.eulerAngles = new Vector3(0, heading, 0);
			cells.Add(cell);
			bool boss = (ii + 1) % boss_span == 0;
			items.Add(boss ? boss_no : Random.Range(0, 4));
			item_nums.Add(boss ? 1 : Random.Range(1, 4));
			heading += Random.Range(-30f, 30f);
			pos += new Vector3(Mathf.Sin(heading * Mathf.Deg2Rad), 0, Mathf.Cos(heading * Mathf.Deg2Rad)) * 2f;
		}
	}

	public int Count() {
		return cells.Count;
	}

	public Transform getCell(int no) {
		return cells[no];
	}

	public int getItem(int no) {
		return items[no % Count()];
	}

	public int getItemNum(int no) {
		return item_nums[no % Count()];
	}

	public bool isBoss(int no) {
		return getItem(no) == boss_no;
	}

	public int getBossNo() {
		return boss_no;
	}

	// Cells from no to the next boss cell: 0 on a boss cell whose boss lives, the following one once passed.
	public int nextBossNo(int no, bool passed) {
		int step = passed ? 1 : 0;
		while(!isBoss(no + step)) {
			step++;
		}
		return step;
	}

	// The y of the cell nearest to (x, z).
	public float getHeight(float x, float z) {
		float nearest = float.MaxValue;
		float height = 0;
		foreach(Transform cell in cells) {
			float dx = cell.position.x - x;
			float dz = cell.position.z - z;
			if(dx * dx + dz * dz < nearest) {
				nearest = dx * dx + dz * dz;
				height = cell.position.y;
			}
		}
		return height;
	}
}
