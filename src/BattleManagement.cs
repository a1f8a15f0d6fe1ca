/*
 * Runs a battle. A coroutine counts down WaveNext_time and spawns an enemy wave at the birthplaces
 * each time it hits zero, and another coroutine adds money every two seconds. Update refreshes the
 * money text, the protected target's health text and the wave or boss-health text. Spawned
 * monsters join team 4, report their deaths back here for 10 money each, and path toward
 * ProtectedTarget. Once Battle_last passes 60 seconds the next wave also brings the boss, and
 * after the boss sets boss_death, Update shows the end panel, plays victory music and stops every
 * coroutine. Battle_start and the two Start_Func methods must be triggered from outside for time,
 * waves and income to run.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

//战斗管理器，通过此类来管理

/* 实现：
 * 怪物的生成控制，以及管理
 * 按特定事件来调整
 * 需要包含的方法
 * 
 */
public class BattleManagement : MonoBehaviour,DeathReport
{
    //私有变量设置
    private static BattleManagement instance;
    /// <summary>
    /// Music source for the battle; when the boss dies, Update swaps its clip for victorymusic and
    /// restarts it.
    /// </summary>
    [SerializeField]
    private AudioSource battlemusic;
    [SerializeField]
    private AudioClip victorymusic;

    [SerializeField]
    private SoundManager soundManager;
    //管理类派生
    List<GameObject> placed_steerablelist = new List<GameObject>();
    public List<GameObject> steerablelist;

    //接口方法：获取保护目标
    public GameObject ProtectedTarget;

    //首先获取战斗是否开始，还有战斗已经经过时间
    public bool Battle_start;
    /// <summary>
    /// Seconds of battle that elapse while Battle_start is true and before the boss appears;
    /// MonsterBirth compares it to 5, 10, 20, 30, 40 and 60 to unlock stronger monster types and
    /// the boss.
    /// </summary>
    public float Battle_last;
    /// <summary>
    /// Countdown to the next wave, reduced each frame by Func_MonsterCome; the first wave waits 3
    /// seconds and later waves wait 6.
    /// </summary>
    public float WaveNext_time = 3f;

    //获取战斗时间
    public TextMeshProUGUI text_Battle_last;
    //获取战斗金钱
    public int money;
    public TextMeshProUGUI text_money;
    //获取防守目标血量
    public TextMeshProUGUI text_protectionhealth;
    //有一个生成怪物的列表
    public List<GameObject> monsterList;
    public GameObject monsterboss;
    /// <summary>
    /// Spawn points; each monster in a wave picks one at random, so several monsters can appear at
    /// the same point.
    /// </summary>
    public List<GameObject> monsterbirthplace;

    public GameObject monsterbossbirthplace;

    //boss是否出场，怪物波次结束，boss指定血量
    //波次结束，是否计时结束，boss出场之后也结束
    public bool Boos_exit;
    //boss技能释放动画
    public GameObject bossattackanimation;
    //boss的引用，战斗结束时引用销毁
    private GameObject boss;
    //boss是否死亡，死亡之后进行相应操作
    public bool boss_death;

    //获取单例
    public static BattleManagement Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BattleManagement();
            }
            return instance;
        }
    }

    //设置战斗时间方法
    public void SetBattleTime()
    {
        // The float is printed without rounding, so the label changes every frame while the wave
        // coroutine counts down.
        text_Battle_last.text = "next wave:\n"+WaveNext_time.ToString();
    }
    //设置boss战斗时间方法
    public void SetBattleTime_BossHealth()
    {
        if (boss.GetComponent<BattleUnitBoss>() != null)
        {
            // Called every frame while the boss is alive; the component check keeps a boss prefab
            // without BattleUnitBoss from being read.
            text_Battle_last.text = "Boss Health:" + boss.GetComponent<BattleUnitBoss>().health.ToString();
        }
    }
    //设置金钱方法
    public void SetTextMoney()
    {
        text_money.text = money.ToString();
    }
    //设置防守目标血量
    public void SetProtectionHealth()
    {
        // ProtectedTarget must carry a BattleUnit_Archor, whose health is read here on every
        // frame.
        text_protectionhealth.text = ProtectedTarget.GetComponent<BattleUnit_Archor>().health.ToString();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        text_Battle_last.text = "Prepare to battle";
        // Registers this scene object as the singleton that BattleUnitBoss uses to set boss_death.
        instance = this;
        // The boss warning animation and the end panel both start hidden; MonsterBirth shows the
        // first when the boss spawns and Update shows the second when it dies.
        bossattackanimation.SetActive(false);
        endpanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //判断胜负，默认只有当boss死亡的时候算过了这一关
        if (boss_death&&!end_game_work_done)
        {
            // Setting this flag first makes the victory steps run on a single frame, even though
            // boss_death stays true afterwards.
            end_game_work_done = true;
            bossattackanimation.SetActive(false);
            text_Battle_last.text = "Boss Death,The Monster Wave End";
            endpanel.SetActive(true);
            battlemusic.clip = victorymusic;
            battlemusic.Play();
            // Ends the wave countdown and the income loop, so no more monsters or money arrive
            // after the victory.
            StopAllCoroutines();

        }

        //设置基本信息
        SetTextMoney();
        SetProtectionHealth();
        //boss出场，默认boss核心贯彻整个时间变化
        if (Boos_exit)
        {
            //boss死亡后保留胜利文字
            if (!boss_death) SetBattleTime_BossHealth();
            // Once the boss is out, this early return freezes Battle_last and the wave text; the
            // label then shows boss health, or keeps the victory message after the boss dies.
            return;
        }
        //战斗开始，设置战斗时间，战斗流程也同步
        if (Battle_start)
        {
            
            SetBattleTime();
            //战斗流程生成所需要的间隔
            Battle_last = Battle_last + Time.deltaTime;
           
        }
    }
    //添加一个队伍成员
    public void Add_Steerablelist(GameObject gameObject)
    {
        // Placed units are remembered so Clear_Steerablelist can destroy them all in one call.
        placed_steerablelist.Add (gameObject);
    }//清除队伍成员
    public void Clear_Steerablelist()
    {
        foreach(GameObject gameObject in placed_steerablelist)
        {
           Destroy(gameObject);
        }
        // Emptying the list after destroying the objects drops references that would otherwise
        // point at destroyed objects.
        placed_steerablelist.Clear();
    }
    //生成怪物
    private void MonsterBirth()
    {
        //在生成前，先获取随机数
        int random_gate = Random.Range(0, 10);
        //战斗流程大于0才会生成
        if (Battle_last > 0)
        {
            int birthplace_index = Random.Range(0, monsterbirthplace.Count);
            // The first monster type spawns in every wave once any battle time has passed; the
            // later tiers index up to monsterList[5], so the list needs at least six prefabs.
            GameObject monster = GameObject.Instantiate(monsterList[0], monsterbirthplace[birthplace_index].transform.position, new Quaternion(0,0,0,0));
            // Team 4 marks enemies; units attack any unit whose team number differs from their
            // own.
            monster.GetComponent<Unit>().SetTeam(4);
            //设置死亡回调对象
            monster.GetComponent<Unit>().SetDeathReportTarget(this.gameObject);
            // Each monster paths toward ProtectedTarget through the A* destination setter.
            monster.GetComponent<Pathfinding.AIDestinationSetter>().target = ProtectedTarget.transform;
        }
        //战斗流程大于5
        if (Battle_last > 5&&random_gate>1)
        {
            // random_gate is rolled once per wave from 0 to 9, and each later tier needs both more
            // time and a higher roll. This type needs more than 5 seconds and a roll above 1.
            // Example: at Battle_last 25 with a roll of 4, types 0, 1 and 2 spawn, but type 3
            // (needs above 5) does not.
            int birthplace_index = Random.Range(0, monsterbirthplace.Count);
            GameObject monster = GameObject.Instantiate(monsterList[1], monsterbirthplace[birthplace_index].transform.position, new Quaternion(0, 0, 0, 0));
            monster.GetComponent<Unit>().SetTeam(4);
            //设置死亡回调对象
            monster.GetComponent<Unit>().SetDeathReportTarget(this.gameObject);
            monster.GetComponent<Pathfinding.AIDestinationSetter>().target = ProtectedTarget.transform;

        }
        if (Battle_last > 10 && random_gate > 3)
        {
            int birthplace_index = Random.Range(0, monsterbirthplace.Count);
            GameObject monster = GameObject.Instantiate(monsterList[2], monsterbirthplace[birthplace_index].transform.position, new Quaternion(0, 0, 0, 0));
            monster.GetComponent<Unit>().SetTeam(4);
            //设置死亡回调对象
            monster.GetComponent<Unit>().SetDeathReportTarget(this.gameObject);
            monster.GetComponent<Pathfinding.AIDestinationSetter>().target = ProtectedTarget.transform;

        }
        if (Battle_last > 20 && random_gate > 5)
        {
            int birthplace_index = Random.Range(0, monsterbirthplace.Count);
            GameObject monster = GameObject.Instantiate(monsterList[3], monsterbirthplace[birthplace_index].transform.position, new Quaternion(0, 0, 0, 0));
            monster.GetComponent<Unit>().SetTeam(4);
            //设置死亡回调对象
            monster.GetComponent<Unit>().SetDeathReportTarget(this.gameObject);
            monster.GetComponent<Pathfinding.AIDestinationSetter>().target = ProtectedTarget.transform;

        }
        if (Battle_last > 30 && random_gate > 7)
        {
            int birthplace_index = Random.Range(0, monsterbirthplace.Count);
            GameObject monster = GameObject.Instantiate(monsterList[4], monsterbirthplace[birthplace_index].transform.position, new Quaternion(0, 0, 0, 0));
            monster.GetComponent<Unit>().SetTeam(4);
            //设置死亡回调对象
            monster.GetComponent<Unit>().SetDeathReportTarget(this.gameObject);
            monster.GetComponent<Pathfinding.AIDestinationSetter>().target = ProtectedTarget.transform;

        }
        if (Battle_last > 40 && random_gate > 8)
        {
            int birthplace_index = Random.Range(0, monsterbirthplace.Count);
            // The last tier needs more than 40 seconds and a roll of 9, so it joins about 1 wave
            // in 10.
            GameObject monster = GameObject.Instantiate(monsterList[5], monsterbirthplace[birthplace_index].transform.position, new Quaternion(0, 0, 0, 0));
            monster.GetComponent<Unit>().SetTeam(4);
            //设置死亡回调对象
            monster.GetComponent<Unit>().SetDeathReportTarget(this.gameObject);
            monster.GetComponent<Pathfinding.AIDestinationSetter>().target = ProtectedTarget.transform;

        }
        // The boss spawns at most once, in the same wave as that wave's regular monsters;
        // Boos_exit turns true here, and from then on Update stops advancing Battle_last.
        if (Boos_exit == false&&Battle_last>60)
        {
            GameObject monster = GameObject.Instantiate(monsterboss, monsterbossbirthplace.transform.position, new Quaternion(0, 0, 0, 0));
            monster.GetComponent<Unit>().SetTeam(4);
            //部分操作
            monster.GetComponent<Unit>().SetDeathReportTarget(this.gameObject);
            monster.GetComponent<Pathfinding.AIDestinationSetter>().target = ProtectedTarget.transform;
            // The reference is kept so Update can read the boss's health for the label.
            boss = monster;
            Boos_exit = true;
            bossattackanimation.SetActive(true);

            // Plays the warning sound at the moment the boss arrives.
            soundManager.Warning_Sound();

        }
        
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        foreach (GameObject gameObject in monsterbirthplace)
        {
            // Editor-only markers: radius 3 for each monster spawn point and radius 6 for the boss
            // spawn point.
            Gizmos.DrawWireSphere(gameObject.transform.position,3);
        }

        Gizmos.DrawWireSphere(monsterbossbirthplace.transform.position, 6);
    }
    public void ReportDeath()
    {
        // Any unit whose DeathReportTarget is this object is worth 10 money when it dies.
        money = money + 10;
    }
    public void Start_Func_AddMoney()
    {
        // Each call starts a separate loop, so calling it twice doubles the income.
        StartCoroutine(Func_AddMoney());
    }
    IEnumerator Func_AddMoney()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            // Adds 100 money every 2 seconds until StopAllCoroutines runs at victory.
            money = money  + 100;
        }
    }
    public void Start_Func_MonsterCome()
    {
        StartCoroutine(Func_MonsterCome());
    }
    IEnumerator Func_MonsterCome()
    {
        while (true)
        {
            // The loop yields one frame at a time, so subtracting Time.deltaTime counts real
            // seconds: the first wave comes about 3 seconds after the start, then one every 6
            // seconds.
            WaveNext_time = WaveNext_time - Time.deltaTime;
            if (WaveNext_time <= 0)
            {
                MonsterBirth();
                WaveNext_time = 6f;

            }
            yield return null;
        }
    }
    public GameObject endpanel;
    public bool end_game_work_done;
}
