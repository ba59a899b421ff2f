/*
 * Scores objects entering its trigger, telling them apart by name prefix. Coins add a point, atom
 * balls add a bonus, chests queue a fever of a given kind, and diamonds that are not stone send
 * one to three dice markers upward before advancing the camera by that count. Each object is
 * marked used so it counts once and Save skips it. A treasure panel then appears near the entry
 * point.
 */
using UnityEngine;
using System.Collections;

public class WinPanel : MonoBehaviour {
    //財宝
    public Transform[] vpanels;
    
    public RandCamera randCamera;
    
    //ダイサイにさいころを登らせる
    public Transform dicePoint;
    
    private Vector3 pos;

    private Score score;
    
	// Use this for initialization
	void Start () {
	    score = GameObject.Find("/Score").GetComponent("Score") as Score;
	}
    
    void OnTriggerEnter(Collider other)
    {
        // Kept in a field so drawDicePoint starts from this entry point; a later entry overwrites
        // it.
        pos = other.transform.position;
        
        CoinChecker checker = other.GetComponent("CoinChecker") as CoinChecker;

        if(checker == null || checker.used_flag)
            return;

        //削除リスト入り。
        checker.used_flag = true;

        int panel_no = -1;//-1なのでブロンズはない

        //とりあえず判別方法はネームしかない。

        int plus_point = 0;

        if(other.name.IndexOf("Coin")==0)
        {
                plus_point = 1;
                panel_no = 0;
        }
        else if(other.name.IndexOf("AtomBall")==0) {//小さい原子玉   
                score.addBonus(1);
                panel_no = 1;
        }
        else if(other.name.IndexOf("ChestGold")==0) {//チェストはそのまま
                panel_no = 2;
                score.startFever(0);
        }
        else if(other.name.IndexOf("ChestMetal1")==0) {
                panel_no = 2;
                score.startFever(1);
        }
        else if(other.name.IndexOf("ChestMetal2")==0) {
                panel_no = 2;
                score.startFever(2);
        }
        else if(other.name.IndexOf("ChestTrunk")==0) {
                panel_no = 2;
                score.startFever(3);
        }
        else if(other.name.IndexOf("Chest")==0) {//チェストはそのまま
                panel_no = 2;
                score.startFever(0);
        }
        else if(other.name.IndexOf("DiaCube")==0) {
                if(!((Dia)other.GetComponent("Dia")).isStone())
                    StartCoroutine("drawDicePoint", 1);
        }
        else if(other.name.IndexOf("DiaSphere")==0) {
                if(!((Dia)other.GetComponent("Dia")).isStone())
                    StartCoroutine("drawDicePoint", 2);
        }
        else if(other.name.IndexOf("DiaCircle")==0) {
                if(!((Dia)other.GetComponent("Dia")).isStone())
                    StartCoroutine("drawDicePoint", 3);
        }
        else {
                //その他
                return;
        }

        // Every object except a coin passes 0, which does not reach the combo panel.
        score.addPoint(plus_point);

        if(panel_no >= 0)
        {
            //Transformで取る
            Transform panelobj = (Transform)Instantiate(vpanels[panel_no]);
            //中心は絶対座標0なので、位置調整
            float sen_x = 2f;
            float end_z = 3.5f;
            
            // Entries beyond x ±2 are pulled into a 1-unit band inside the edge, so x = -3 becomes
            // a value between -2 and -1; z below -4.2 becomes a value between -4.2 and -3.5.
            if(pos.x < -sen_x) pos.x = UnityEngine.Random.Range(-sen_x+1, -sen_x);
            if(sen_x < pos.x ) pos.x = UnityEngine.Random.Range(sen_x-1, sen_x);
            if(pos.z < -end_z*1.2 ) pos.z = UnityEngine.Random.Range(-end_z, -end_z*1.2f);

            panelobj.position = pos;
        }

    }
    
    IEnumerator drawDicePoint(int no) {
        Vector3 post = new Vector3(pos.x,pos.y,pos.z);
        for(int ii = 0; ii<no; ii++)
        {
            Transform point = (Transform)Instantiate(dicePoint);
            // Each marker's x drifts up to 2 units from the previous one and is then jittered by
            // another unit.
            post.x = UnityEngine.Random.Range(post.x-2,post.x+2);
            point.position = new Vector3(UnityEngine.Random.Range(post.x-1,post.x+1), pos.y, pos.z);
            Hashtable hash = iTween.Hash("x", 0, "y", 9.5, "z", 5.5,  "time", 2f, "looktime", 1f);
            iTween.MoveTo(point.gameObject, hash);
            Destroy(point.gameObject, 2f);
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(0.5f);
        // For no = 3, markers appear at 0, 0.5 and 1.0 s and the camera advances at 2.0 s.
        randCamera.addNo(no);

        yield break;
    }

}
