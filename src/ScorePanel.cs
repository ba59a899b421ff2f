/*
 * Hands each new score to the NumberOwner found on the same object in Start.
 */
using UnityEngine;

public class ScorePanel : MonoBehaviour {
    NumberOwner numberOwner;

	// Use this for initialization
	void Start () {
	    numberOwner = GetComponent("NumberOwner") as NumberOwner;
	}

    public void changeScore(int score)
    {
        //背景の緑の数字と透明の数字を合わせる
        numberOwner.renderScore(score);
    }
}
