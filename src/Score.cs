/*
 * Keeps the player's point total, the queue of pending fevers and the bonus coin counters, and
 * turns them into spawned coins and items over time. Start waits for the terrain camera to report
 * that it is initialized. It then either restores a saved state through Load or seeds a fresh
 * field, and launches three endless coroutines that poll the shared fields. startFever and
 * addBonus only record requests; startFeverCo and addBonusCo turn them into spawns through addItem
 * and addCoin. Save writes one comma-separated string that Load reads back field by field in the
 * same order, so the two must change together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class Score : MonoBehaviour {

    /// <summary>
    /// Point value on a fresh start; half of it (100) is both the coin count dropped on a fresh
    /// start and the point value restored after three minutes at zero.
    /// </summary>
    public const int START_COIN = 200;
    /// <summary>
    /// The three diamond kinds are this number plus 0, 1 or 2; the code builds diamond numbers by
    /// adding an offset in that range.
    /// </summary>
    public const int ITEM_DIA_NO = 4;//以降はダイヤモンド
    public Transform vcoin;
    /// <summary>
    /// Prefabs indexed by item number; addItem returns null for any number at or above this length.
    /// </summary>
    public Transform[] Balls;
    public ScorePanel scorePanel;
    public ComboPanel comboPanel;
    /// <summary>
    /// Bonus units from addBonus; addBonusCo drains bonus_num_infever first and only then this
    /// counter.
    /// </summary>
    public int bonus_num = 0;
    private int bonus_num_infever = 0;
    /// <summary>
    /// Set in Start before anything else runs; addItem, Save and Load all call into it.
    /// </summary>
    private RandCamera randCamera;

    int point = START_COIN;
    /// <summary>
    /// Pending fever numbers in arrival order; its count also sets how many extra silver balls each
    /// fever step adds.
    /// </summary>
    Queue fever_nos = new Queue();
	
    // Use this for initialization
    IEnumerator Start () {

        // Polls once per frame until the camera object exists and reports it is initialized,
        // because Load and addItem call methods on it.
        while(true)
        {
            randCamera = GameObject.Find("TerrainCamera").GetComponent("RandCamera") as RandCamera;
            if(randCamera && randCamera.isInited())
                break;
            yield return 0;
        }
        
        // Load is tried only when the title screen chose Continue; if that is not the case, or
        // Load returns false, the field is seeded with 100 coins, three item 2 and three diamonds
        // of kind ITEM_DIA_NO.
        if(!TitleMouse.continue_flag || !Load())
        {
            addCoinFirst(START_COIN/2);
        
            int it = 0;
            for(; it<3; it++)
                addItem(2);
            
            addItem(ITEM_DIA_NO);
            addItem(ITEM_DIA_NO);
            addItem(ITEM_DIA_NO);
        }

        // These three coroutines never finish and run side by side, all reading and writing the
        // same fields.
        StartCoroutine("startFeverCo");
        StartCoroutine("addBonusCo");
        StartCoroutine("addZeroPointCo");
        scorePanel.changeScore(point);

        //フィールド追加のエフェクト
        string[] names = {"/RoleL","/RoleR","/OkZone","/NgZoneL","/NgZoneR","/NumberLest"};
        // The field objects use the diffuse transparent shader while fading and the unlit one
        // while fully shown.
        Shader shadero = Shader.Find("Unlit/Transparent");
        Shader shadert = Shader.Find("Transparent/Diffuse");
        foreach(string name in names)
        {
             Hashtable hash = iTween.Hash("alpha", 1f, "time", 1f);
     
            GameObject obj = GameObject.Find(name);
            obj.renderer.material.shader = shadert;
            iTween.FadeTo(obj, hash);
        }
        
        yield return new WaitForSeconds(1f);
        
        foreach(string name in names)
        {
            GameObject obj = GameObject.Find(name);
            obj.renderer.material.shader = shadero;
        }
        
        // After 1 s fading in and 5 s shown, each object fades out over 1 s and is destroyed, so
        // the effect lasts about 7 s.
        yield return new WaitForSeconds(5f);
        
        foreach(string name in names)
        {
            Hashtable hash = iTween.Hash("alpha", 0f, "time", 1f);            
            GameObject obj = GameObject.Find(name);
            obj.renderer.material.shader = shadert;
            iTween.FadeTo(obj, hash);
            Destroy(obj, 1f);
        }
        
        yield break;
	}
    
    //フィーバー開始(フィーバー続いていても)
    public void startFever(int fever_no) {
        // Fevers that arrive during a running fever wait in the queue and start one after another.
        fever_nos.Enqueue(fever_no);
    }
    
    public int getFeverNum() {
        return fever_nos.Count;
    }
    
    //フィーバー時コイン増殖
    IEnumerator startFeverCo() {
        // Steps left in the current fever; every fever kind gets 10 steps when dequeued.
        int fever_local_num = 0;
        int fever_no = 0;

        while(true) {
            if(getFeverNum() > 0 || fever_local_num > 0) {
                // The next fever is taken only once the current one has used all its steps.
                if(fever_local_num <= 0) {
                    fever_no = (int)fever_nos.Dequeue();
                    switch(fever_no)
                    {
                    case 0://Gold
                        fever_local_num = 10;
                        break;
                    case 1://SilverBlon
                        fever_local_num = 10;
                        break;
                    default:
                        fever_local_num = 10;
                        break;
                    }
                }
            
                // Kinds 0 and 1 add a ball before and after each 2 s wait, but only while more
                // than two steps remain: steps 10 down to 3 give 16 balls, and every one of the 10
                // steps adds one in-fever bonus.
                switch(fever_no)
                {
                case 0://Gold
                    if(fever_local_num>2)
                        addItem(1);
                    bonus_num_infever++;
                    yield return new WaitForSeconds(2f);
                    if(fever_local_num>2)
                        addItem(1);
                    break;
                case 1://SilverBlon
                    if(fever_local_num>2)
                        addItem(3);
                    bonus_num_infever++;
                    yield return new WaitForSeconds(2f);
                    if(fever_local_num>2)
                        addItem(3);
                    break;
                case 2://SilverDia
                    // Steps 10 down to 1 give remainders 1,0,2,1,0,2,1,0,2,1, so diamonds
                    // 5,4,6,5,4,6,5,4,6,5 appear every 0.5 s, with no bonus.
                    addItem((fever_local_num%3)+ITEM_DIA_NO);//Diaは3枚セット
                    yield return new WaitForSeconds(0.5f);
                    break;
                case 3://Bronze
                    // Only steps 9, 6 and 3 pass this test, so this kind gives three item 13 per
                    // fever.
                    if(fever_local_num>2 && fever_local_num%3==0) {
                        addItem(13);//3個に1回ハンケチ
                    }
                    bonus_num_infever++;
                    yield return new WaitForSeconds(2f);
                    break;
                }
                
                //コイン場増殖
                int fenum = getFeverNum();
                // For example, 3 fevers still queued add three item 2 per step; the number is
                // capped at 7.
                if(fenum>7)
                    fenum=7;
                for(int it = 0; it<fenum; it++)
                    addItem(2);
                
                fever_local_num--;
            }
            else {
                yield return new WaitForSeconds(1f);
            }
        }
        yield break;
    }
	
	// Update is called once per frame
	void Update () {
	    
	}
        
    /// <summary>
    /// アイテム追加
    /// </summary>
    /// <param name="item_no">
    /// 0:コイン、1:金ボール、2:銀ボール、3:銀ブロンズボール<br />
    /// 4:銀ダイヤ円、5:銀ダイヤ球、6:銀ダイヤ四角<br />
    /// 7:BIGコイン、8:ステーキ、9:ジャガイモ、10:ソーセージ、11:たこやき、12:ポテト<br />
    /// 13,ハンケチ、14:招き猫<br />
    /// で追加するアイテムをしていする
    /// </param>
    public Transform addItem(int item_no)
    {
        // Callers that keep the result, such as Load, can receive null.
        if(item_no >= Balls.Length) return null;

        // A negative number drops that many coins instead, so -5 gives 5 coins.
        if(item_no < 0) {
            addCoin(-item_no);
            return null;
        }
        
        //設定以外テキトー
        float ran_x = UnityEngine.Random.Range(-3.5f, 3.5f);
        float ran_y = UnityEngine.Random.Range(14.0f, 15.0f);
        float ran_z = UnityEngine.Random.Range(-3f, 3f);
        //アイテムごとに追加位置を変える
        switch(item_no)
        {
        case 0:
            break;
        case 1:
            ran_z = UnityEngine.Random.Range(-1f, 3f);
            break;
        case 2:
            ran_x = UnityEngine.Random.Range(-2.5f, 2.5f);
            ran_y = UnityEngine.Random.Range(10f, 12f);            
            ran_z = UnityEngine.Random.Range(0f, 3f);
            break;
        case 3:
            ran_y = UnityEngine.Random.Range(2f, 4f);            
            ran_z = UnityEngine.Random.Range(-3f, -2f);
            break;
        case ITEM_DIA_NO+0:
        case ITEM_DIA_NO+1:
        case ITEM_DIA_NO+2:
            break;
        case 7:
        case 8:
        case 9:
        case 10:
        case 11:
        case 12:
            ran_x = UnityEngine.Random.Range(-1.5f, 1.5f);
            ran_z = UnityEngine.Random.Range(0f, 3f);
            break;
        case 13:
            break;
        case 14:
            ran_x = 0;
            ran_y = 2;
            ran_z = 2;
            break;
        }

        // The instance is tagged with its item number through CoinChecker so that Save can record
        // it later.
        Transform ret_tr = (Transform)Instantiate(Balls[item_no]);
        ret_tr.position = new Vector3(ran_x, ran_y, ran_z);
        ((CoinChecker)ret_tr.GetComponent("CoinChecker")).item_no = item_no;
        // Diamonds spawned while the camera reports a boss count above zero get changeStone(true);
        // WinPanel skips dice for diamonds whose isStone() is true.
        if(ITEM_DIA_NO+0 <= item_no && item_no <= ITEM_DIA_NO+2 && randCamera.getBossNum()>0) {
            ((Dia)ret_tr.GetComponent("Dia")).changeStone(true);
        }

        switch(item_no)
        {
        case 3:
            // The force is multiplied by the body's mass, so the push gives item 3 the same
            // acceleration whatever its mass.
            ret_tr.rigidbody.AddForce(Vector3.forward * 200f * ret_tr.rigidbody.mass);
            break;
        }
        
        return ret_tr;
    }

    public void addCoin(int coin_num)
    {
        for(int num=0; num<coin_num; num++) {
            // Coins fall from high up (y 10 to 15) with a random tilt of up to 90 degrees on each
            // axis.
            Transform cobj = (Transform)Instantiate(vcoin, new Vector3(UnityEngine.Random.Range(-3.5f,3.5f),UnityEngine.Random.Range(10f,15f),UnityEngine.Random.Range(-3f,1f)), Quaternion.identity);
            ((Coin)cobj.GetComponent("Coin")).cancelFrist();
            cobj.Rotate(new Vector3(UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f)));
        }
    }
    public void addCoinFirst(int coin_num)
    {
        for(int num=0; num<coin_num; num++) {
            // Unlike addCoin, this spawns coins low (y 1 to 4) in a narrower box; it is used when
            // seeding a fresh field and when restoring a saved one.
            Transform cobj = (Transform)Instantiate(vcoin, new Vector3(UnityEngine.Random.Range(-3f,3f), UnityEngine.Random.Range(1f,4f), UnityEngine.Random.Range(-2f,3f)), Quaternion.identity);
            ((Coin)cobj.GetComponent("Coin")).cancelFrist();
            cobj.Rotate(new Vector3(UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f), UnityEngine.Random.Range(-90f, 90f)));
        }
    }
        
    public void addBonus(int plus_bonus)
    {
        Debug.Log("plus_bonus:"+plus_bonus);
        // Only accumulates; addBonusCo turns each unit into coins.
        bonus_num += plus_bonus;
    }

    /// <summary>
    /// Each bonus unit gives 10 coins 0.1 s apart plus a 1 s pause after the tenth, so one unit
    /// lasts about 2 s.
    /// </summary>
    IEnumerator addBonusCo()
    {
        int bonus_local_num = 0;

        while(true)
        {
            int all_bonus_num = bonus_num+bonus_num_infever;
            if(all_bonus_num>0 || bonus_local_num>0)
            {
                if(bonus_local_num <= 0)
                {
                    // Units earned during a fever are spent before ordinary ones.
                    if(bonus_num_infever >= 1) bonus_num_infever--;
                    else bonus_num--;
                    bonus_local_num = 10;
                }
                addCoin(1);
                bonus_local_num--;
                if(bonus_local_num == 0)
                    yield return new WaitForSeconds(1f);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
       
    /// <summary>
    /// ポイントを加減算する
    /// 正ならコンボパネルへ通知して、そのポイントをみて、ボーナスのダイヤを出す
    /// </summary>
    /// <param name="plus_point">アウトなら正、そうでなければ負を渡す</param>
    public bool addPoint(int plus_point) {
        // The previous total, kept to detect the moment the score falls to exactly zero.
        int lp = point;
        point += plus_point;

        //コンボプランぷにアウトの数を通知する点数は渡さない
        if(plus_point > 0) {
            // Only positive amounts reach the combo panel; a return above 0 drops 10 diamonds of
            // kind (ret-1)%3+4, so ret 1 gives item 4 and ret 5 gives item 5.
            int ret = comboPanel.setPoint(plus_point);
            if(ret > 0) {
                for(int num=0; num<10; num++)
                {
                    addItem((ret-1)%3+ITEM_DIA_NO);//Diaは3枚セット
                }
            }
        }
        
        // A negative result is clamped to 0 and returns false; this branch does not restart the
        // zero timer.
        if(point < 0) {
            point = 0;
            scorePanel.changeScore(point);
            return false;
        }
        else if(point == 0 && lp != 0) {
            Debug.Log("Zero Point");
            last_time = DateTime.Now;
        }

        scorePanel.changeScore(point);
        
        return true;
    }
    
    public int GetPoint() {
        return point;
    }
    
    //0点から3分経ったか
    public bool IsPassZeroTime() {
        // True only when the score is 0 and three minutes have passed since last_time.
        return point == 0 && (last_time.AddMinutes(3) - DateTime.Now).TotalMilliseconds <= 0;
    }
    public string PassZeroMilli() {
        // Time left as m:ss, so 2 min 5 s shows as "2:05".
        TimeSpan spt = last_time.AddMinutes(3) - DateTime.Now;
        return spt.Minutes+":"+(spt.Seconds<10 ? "0" : string.Empty)+spt.Seconds;
    }
    
    IEnumerator addZeroPointCo() {
        while(true) {
            if(IsPassZeroTime())
            {
                // Refills the score to 100; since it is then no longer zero, the refill stops
                // until the score reaches zero again.
                point = START_COIN/2;
                scorePanel.changeScore(point);
            }
            yield return new WaitForSeconds(1f);
        }
        yield break;
    }

    /// <summary>
    /// Static, so the value survives scene reloads; Load overwrites it with the save time, so the
    /// three-minute wait after loading is counted from the moment of saving.
    /// </summary>
    static DateTime last_time = DateTime.Now;
    /// <summary>
    /// Field order: timestamp, point, bonus_num, fever count, each fever number, the camera's own
    /// fields, count of loose coins, count of other items, then their item numbers;
    /// bonus_num_infever is not written.
    /// </summary>
    public bool Save() {
        string sel = string.Empty, sel2 = string.Empty;
        int item_num = 0;
        
        sel += DateTime.Now+",";
        sel = sel + point + ",";
        sel = sel + bonus_num + ",";
        sel = sel + fever_nos.Count + ",";
        object[] feva = fever_nos.ToArray();
        for(int it=0; it<fever_nos.Count; it++)
            sel = sel + feva[it] + ",";
            
        // Without the camera nothing is written and false is returned.
        if(!randCamera)
            return false;
        sel = sel + randCamera.getSaveStr() + ",";

        item_num = 0; sel2 = string.Empty;
        // Coins are only counted, not positioned; Load respawns that many at random through
        // addCoinFirst.
        GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");

        foreach(GameObject coin in coins)
        {
            if(((CoinChecker)coin.GetComponent("CoinChecker")).used_flag)
                continue;
            item_num++;
        }
        sel = sel + item_num + ",";

        item_num = 0; sel2 = string.Empty;
        string[] tags = {"Boss", "Chest", "Dia","Role"};
        foreach(string tag in tags) {
            coins = GameObject.FindGameObjectsWithTag(tag);

            foreach(GameObject coin in coins)
            {
                // Objects flagged used have already been scored, so they are skipped.
                if(((CoinChecker)coin.GetComponent("CoinChecker")).used_flag)
                    continue;
                CoinChecker coic = ((CoinChecker)coin.GetComponent("CoinChecker"));
                sel2 = sel2 + coic.item_no + ",";
                item_num++;
            }
        }
        sel = sel + item_num + "," + sel2;
        
        Debug.Log("Save:"+sel);
        
        // TitleMouse checks this key to decide whether to offer Continue.
        PlayerPrefs.SetString("num", sel);

        return true;
    }

    public bool Load() {
        string sel = PlayerPrefs.GetString("num", string.Empty);
        Debug.Log(sel);
        if(sel == string.Empty)
            return false;

        try {
            int ist = 0;
            string[] strs = sel.Split(',');
            last_time = DateTime.Parse(strs[ist++]);
            Debug.Log("PassTime:"+(DateTime.Now-last_time).TotalMinutes);
            point = int.Parse(strs[ist++]);
            bonus_num = int.Parse(strs[ist++]);
            int fnum = int.Parse(strs[ist++]);
            for(int it = 0;it<fnum;it++)
                startFever(int.Parse(strs[ist++]));
            // The camera reads its own fields and returns the index just past them.
            ist = randCamera.setSaveStr(strs, ist);
            int cnum = int.Parse(strs[ist++]);
            addCoinFirst(cnum);
            int inum = int.Parse(strs[ist++]);
            for(int it = 0;it<inum;it++)
            {
                int itemnum = int.Parse(strs[ist++]);
                Transform fi = addItem(itemnum);
                // The spawned item whose number matches the camera's boss number is handed back to
                // the camera as its boss.
                if(itemnum == randCamera.getBossNo())
                    randCamera.setBoss(fi);
            }

            return true;
        }catch(Exception ex) {
            Debug.Log(ex);
            return false;
        }
    }

    void OnApplicationPause()
    {        
        Debug.Log("OnApplicationPause");
        // Saving on both pause and quit keeps the stored state current when the app is suspended
        // as well as when it is closed.
        Save();
    }

    void OnApplicationQuit()
    {        
        Debug.Log("OnApplicationQuit");
        Save();
    }

}
