using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timeline from creation: warning animation after time_alarm, damage from time_toattack, destroyed
/// at time_exit. With defaults 4, 6 and 8, damage applies for 2 seconds, once to each
/// enemy inside.
/// </summary>
public class BigSlash : MonoBehaviour
{
    [SerializeField]
    private SoundManager soundManager;
    public int teamnumber;
    //攻击发起时候
    public bool bool_attacked;
    public float time,time_toattack=6,time_alarm=4;
    private Animator animator;
    //属性
    public float attack = 2;
    //攻击碰撞面积
    public float attack_width =1, attack_high = 1;
    public float time_exit = 8;
    //攻击范围内的目标
    public List<Unit> range_e = new List<Unit>();
    void Start()
    {
        time = 0;
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;
        //提醒时间停止碰撞检测
        if (time>time_alarm)
        {
            PlayRed_Animation();
        }

        if (time > time_toattack)
        {
            //战法
            PlayHitted_Animation();
            //忽略开始音效
            if (!bool_attacked)
            {
                soundManager.BigSlash_Sound();
            }
            //造成伤害
            //瞬时判定，20划过撤退就好了，超过时间就不攻击了，两种方法，布尔值判定和捕捉判定
            //攻击到了为不可逆转阶段设置个布尔值
            bool_attacked = true;
        }
        if (time >= time_exit)
        {
            Destroy(gameObject);
        }
    }
    //设置队伍
    public void SetTeam(int team)
    {
        teamnumber = team;
    }
    //设置伤害
    public void SetAttack(float attack_)
    {
        attack = attack_;
    }
    //播放Boss攻击动画
    public void PlayHitted_Animation()
    {
        animator.SetBool("Slash",true);
    }
    //播放预备动画
    public void PlayRed_Animation()
    {
        animator.SetBool("Red",true);
    }


    //碰撞函数逻辑
    private void OnTriggerStay2D(Collider2D collision)
    {
        Debug.Log(collision.name);
        //碰到则进行强制检测，补正--->判定是否队伍，是否获取过判定逻辑==》是否敌方，是则进行伤害结算
        if (collision.GetComponent<Unit>() != null && bool_attacked)
        {
            Unit unit = collision.GetComponent<Unit>();
            // Each enemy unit is hit once by the slash, not on every physics step it stays inside.
            if (unit.GetTeam() != teamnumber && !range_e.Contains(unit))
            {
                range_e.Add(unit);
                unit.Hitted(attack);
                Debug.Log("敌人获取了触发器，砍中了敌人");
            }
        }

    }


}
