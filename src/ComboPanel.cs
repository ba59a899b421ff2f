/*
 * Counts the outs of a combo on the NumberOwner beside it. setPoint returns the combo's count of
 * tens when the combo reaches a new ten, else 0. The combo ends when no out comes for keep_time
 * seconds.
 */
using UnityEngine;

public class ComboPanel : MonoBehaviour {
	public float keep_time = 3;
	private int combo = 0;
	private float pass_time = 0;
	private NumberOwner numberOwner;

	void Start () {
		numberOwner = GetComponent<NumberOwner>();
	}

	void Update () {
		pass_time += Time.deltaTime;
		if(combo > 0 && pass_time > keep_time) {
			combo = 0;
			numberOwner.renderScore(combo);
		}
	}

	public int setPoint(int plus_point) {
		int old_tens = combo / 10;
		combo += plus_point;
		pass_time = 0;
		numberOwner.renderScore(combo);
		return combo / 10 > old_tens ? combo / 10 : 0;
	}
}
