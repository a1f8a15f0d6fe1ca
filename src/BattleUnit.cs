/*
 * Melee unit used by either side. It mirrors its sprite toward the direction its path wants to
 * move, and every attack_time seconds it collects all overlapping units of other teams and hits
 * each of them for attack, with a slash effect and sound. Hitted lowers health; at zero or below
 * it notifies the DeathReport on DeathReportTarget and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

//战斗中单位，敌我通用,那就是有状态机了
public class BattleUnit : MonoBehaviour, Unit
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
    //方法简单一点，面积形成的圆，停止时候，我们只要圆面积是圆并且停下来的状态
    public float attack_radius = 1;
    //绘画颜色
    public Color attack_radius_color = Color.red;
    //攻击间隔
    public float attack_time = 1;

    //获取斩击
    public SlashControl slash;
    public UnitAnimation unitAnimation;
    //攻击范围内的目标
    public List<Unit> range_e;
    public float t;
    public GameObject DeathReportTarget;
    //更新技能状态机,只考虑一种类型的单位
    void Update()
    {
        //更新攻击时间
        t = t + Time.deltaTime;
        //方向按组件走
        if (aiPath.desiredVelocity.x >= 0.01f)
        {
            // Flipping the x scale mirrors the unit; the ±0.01 dead zone keeps the last facing
            // when the unit is almost still.
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (aiPath.desiredVelocity.x <= -0.01f)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        //首先按照碰撞检测找到所有符合条件的人类单位
        if (t> attack_time)
        {
            //清空攻击范围
            range_e = new List<Unit>();
            //创建符合条件的碰撞体数组
            Collider2D[] colliders2D = Physics2D.OverlapCapsuleAll(transform.position, new Vector2(attack_radius * 2, attack_radius * 2), CapsuleDirection2D.Vertical, 0f);
            //执行攻击的逻辑是，只要范围内存在非己方单位，我们就可以执行攻击了
            foreach (Collider2D collider2D in colliders2D)
            {
                //碰撞体是单位
                if (collider2D.gameObject.GetComponent<Unit>() != null && collider2D.gameObject.GetComponent<Unit>().GetTeam() != teamnumber)
                {
                    // Every enemy in range is collected, so a single swing damages all of them,
                    // not just one.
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
            // The timer resets even when nothing was in range, so the next scan waits a full
            // attack_time.
            t = 0;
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
            // The null-conditional calls let a unit with no report target, or a target without
            // DeathReport, die without an error.
            DeathReportTarget?.GetComponent<DeathReport>()?.ReportDeath();
            Destroy(gameObject);
        }

        // The sound and the hit animation also play on the killing hit, because Destroy only takes
        // effect at the end of the frame.
        soundManager.Hitted_Sound();
        unitAnimation.PlayHitted_Animation();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = attack_radius_color;
        // Draws the attack radius in the editor.
        Gizmos.DrawWireSphere(transform.position, attack_radius);
    }

    //三个方法都直接实现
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
