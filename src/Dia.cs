/*
 * A dia dropped while a boss lives turns to stone: grey, and it sends no dice points.
 * Turned back, it is white again.
 */
using UnityEngine;

public class Dia : MonoBehaviour {
	private bool stone_flag = false;

	public bool isStone() {
		return stone_flag;
	}

	public void changeStone(bool stone) {
		stone_flag = stone;
		renderer.material.color = stone ? Color.gray : Color.white;
	}
}
