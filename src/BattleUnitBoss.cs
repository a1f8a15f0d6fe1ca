/*
 * Boss unit. Like the melee unit, it mirrors toward its path and hits every enemy of another team
 * within attack_radius every attack_time seconds. On a separate timer, every attack_time_s
 * seconds, it spawns a BigSlash at its own position, carrying its team, attack_slash damage and a
 * random rotation. On death it reports to its DeathReportTarget and sets boss_death on the
 * BattleManagement singleton, which starts the victory sequence there.
 */
using System.Collections.Generic;
using UnityEngine;
public class BattleUnitBoss : MonoBehaviour,Unit
{
    //私有变量设置
    [SerializeField]
    private SoundManager soundManager;

    //追踪游戏对象
    public Pathfinding.AIPath aiPath;
    //队伍
    public int teamnumber;




    //血量
    public float health = 10;
    //攻击力
    public float attack = 4;
    /// <summary>
    /// Damage handed to each spawned BigSlash, separate from the melee attack value.
    /// </summary>
    public float attack_slash = 4;
    //攻击范围
    public float attack_radius = 5;
    //绘画颜色
    public Color attack_radius_color = Color.red;
    //攻击间隔
    public float attack_time = 1,attack_time_s = 6;

    //获取斩击
    public SlashControl slash;
    public UnitAnimation unitAnimation;
    //攻击范围内的目标
    public List<Unit> range_e;

    public GameObject BigSlash;
    /// <summary>
    /// t drives the melee scan and t2 drives the BigSlash; both build up frame time independently.
    /// </summary>
    public float t, t2;
    public GameObject DeathReportTarget;
    //更新技能状态机,只考虑一种类型的单位
    void Update()
    {

        //更新攻击时间
        t = t + Time.deltaTime;
        t2 = t2+Time.deltaTime;
        //方向按组件走
        if (aiPath.desiredVelocity.x >= 0.01f)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (aiPath.desiredVelocity.x <= -0.01f)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        //首先按照碰撞检测找到所有符合条件的人类单位
        if (t > attack_time)
        {
            //清空攻击范围
            range_e = new List<Unit>();
            // The reset comes before the scan, so the next melee check waits attack_time whether
            // or not anyone was hit.
            t = 0;
            //创建符合条件的碰撞体数组
            Collider2D[] colliders2D = Physics2D.OverlapCapsuleAll(transform.position, new Vector2(attack_radius * 2, attack_radius * 2), CapsuleDirection2D.Vertical, 0f);
            //执行攻击的逻辑是，只要范围内存在非己方单位，我们就可以执行攻击了
            foreach (Collider2D collider2D in colliders2D)
            {
                //碰撞体是单位
                if (collider2D.gameObject.GetComponent<Unit>() != null && collider2D.gameObject.GetComponent<Unit>().GetTeam() != teamnumber)
                {
                    range_e.Add(collider2D.gameObject.GetComponent<Unit>());
                    
                }

            }
            //攻击范围大于0
            if (range_e.Count > 0)
            {
                //攻击，加一个斩击特效，播放一个斩击动画
                Slash();
                //对范围内的每个单位执行伤害函数
                foreach (Unit u in range_e)
                {

                    u.Hitted(attack);
                }
            }
            
        }
        // With the defaults of 1 and 6 seconds, about six melee checks happen for each BigSlash.
        if (t2>attack_time_s)
        {
            t2 = 0;
            GameObject obj = GameObject.Instantiate(BigSlash, transform.position, new Quaternion(0, 0, 0, 0));
            // The slash takes the boss's team number and damage before it runs its first Update.
            obj.GetComponent<BigSlash>().SetTeam(teamnumber);
            obj.GetComponent<BigSlash>().SetAttack(attack_slash);
            // The position is set again after instantiation; the z rotation that follows uses
            // integer Random.Range, so it falls between 0 and 178 degrees.
            obj.transform.position = transform.position;
            //如果碰撞用预定域碰撞，角度设置统一的，播放动画用碰撞识别，随机范围在0-179（惧怕无法识别）
            obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 179)));
        }
        

    }
    private void Slash()
    {

        soundManager.Slash_Sound();
        slash.PlayAnimation();
    }
    //实现被击中，单位基础就是减去血量
    public void Hitted(float attack_damage)
    {
        // A unit that already died this frame is not hit or reported again.
        if (health <= 0) return;
        health = health - attack_damage;
        //如果血量小于等于0，删除对象
        if (health <= 0)
        {
            
            DeathReportTarget?.GetComponent<DeathReport>()?.ReportDeath();
            // Reaches BattleManagement through the instance that its Start assigned; this flag is
            // what ends the battle.
            BattleManagement.Instance.boss_death = true;
            Destroy(gameObject);
        }
        // The hit animation also plays on the killing hit, before the end-of-frame destroy.
        unitAnimation.PlayHitted_Animation();
        Debug.Log("Boss收到伤害");
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = attack_radius_color;
        Gizmos.DrawWireSphere(transform.position, attack_radius);
    }
    public int GetTeam()
    {
        return teamnumber;
    }

    public void SetTeam(int i)
    {
        teamnumber = i;
    }

    public void SetDeathReportTarget(GameObject ReportTarget)
    {
        DeathReportTarget = ReportTarget;
    }
}
