/*
 * Ranged unit; the battle manager also reads this component's health from the protected target.
 * Every attack_time seconds it scans a circle of attack_radius for units of other teams. In
 * multi-target mode it fires one Shot at each enemy from high_In above itself and plays one shot
 * sound. Otherwise it deals attack directly to one random enemy, with no projectile. Hitted and
 * the team and report setters follow the melee unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleUnit_Archor : MonoBehaviour,Unit
{
    //私有变量设置
    [SerializeField]
    private SoundManager soundManager;

    //追踪游戏对象
    public Pathfinding.AIPath aiPath;
    //队伍
    public int teamnumber;

    /// <summary>
    /// Used by Hitted to play the hit animation.
    /// </summary>
    public UnitAnimation unitAnimation;
    //追踪的目标，就是敌方的那个目标。造成射击效果是指向那个目标方向直线射击
    GameObject Target;

    //血量
    public float health = 10;
    //攻击力
    public float attack = 4;
    //方法简单一点，面积形成的圆，停止时候，我们只要圆面积是圆并且停下来的状态
    public float attack_radius = 5;
    //绘画颜色
    public Color attack_radius_color = Color.red;
    //攻击间隔
    public float attack_time = 1;
    //是否群攻，只有多目标弓箭手才进行这个攻击
    public bool if_attackall;
    /// <summary>
    /// Projectile prefab; it must carry a Shot component that receives team, destination and
    /// damage.
    /// </summary>
    public GameObject Shot;
    //攻击范围内的目标
    public List<Unit> range_e;
    //弓箭手，能获取高度差，这样才是最合适的弓箭手
    public float high_In = 2;
    
    public float t;
    public GameObject DeathReportTarget;
    //更新
    void Update()
    {
        //更新攻击时间
        t = t + Time.deltaTime;
        //方向按组件走
        if (aiPath.desiredVelocity.x >= 0.01f) { transform.localScale = new Vector3(1f, 1f, 1f);  }
        else if (aiPath.desiredVelocity.x <= -0.01f) { transform.localScale = new Vector3(-1f, 1f, 1f); }
        //首先按照碰撞检测找到所有符合条件的人类单位
        
        if (t > attack_time)
        {
            //创建符合条件的碰撞体数组
            Collider2D[] colliders2D = Physics2D.OverlapCapsuleAll(transform.position, new Vector2(attack_radius*2, attack_radius*2), CapsuleDirection2D.Vertical, 0f);
            //是否群特效
            if (if_attackall)
            {
                //清空攻击范围
                range_e = new List<Unit>();
                //执行攻击的逻辑是，只要范围内存在非己方单位，我们就可以执行攻击了
                foreach (Collider2D collider2D in colliders2D)
                {
                    //碰撞体是单位
                    if (collider2D.gameObject.GetComponent<Unit>() != null && collider2D.gameObject.GetComponent<Unit>().GetTeam() != teamnumber)
                    {
                        //生成子弹并且发射，给子弹设置伤害
                        GameObject obj = GameObject.Instantiate(Shot, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y+high_In,0), new Quaternion(0,0,0,0));
                        // Each enemy gets its own Shot; the destination is the enemy's position
                        // copied at the moment of firing.
                        obj.GetComponent<Shot>().SetTeam(teamnumber);
                        obj.GetComponent<Shot>().SetDestination(collider2D.transform.position);
                        obj.GetComponent<Shot>().SetAttack(attack);
                        // The shot starts high_In units above the archer, the point marked by the
                        // small gizmo circle.
                        obj.transform.position = transform.position + new Vector3(0, high_In, 0);
                        range_e.Add(collider2D.gameObject.GetComponent<Unit>());

                    }
                }
                //开火音效
                if (range_e.Count > 0)
                {
                    // One sound plays per volley, however many shots were fired.
                    soundManager.Shot_Sound();
                }

            }
            else if (!if_attackall) 
            {
                //清空攻击范围
                range_e = new List<Unit>();
                //执行攻击的逻辑是，只要范围内存在非己方单位，我们就可以执行攻击了
                foreach (Collider2D collider2D in colliders2D)
                {
                    //碰撞体是单位
                    if (collider2D.gameObject.GetComponent<Unit>() != null && collider2D.gameObject.GetComponent<Unit>().GetTeam() != teamnumber)
                    {
                        
                        range_e.Add(collider2D.gameObject.GetComponent<Unit>());

                    }
                }
                //随机取一个目标，然后调用攻击函数
                if (range_e.Count > 0)
                {
                    // Integer Random.Range excludes its upper bound, so any index from 0 to
                    // Count-1 can be picked; with 3 enemies, one of indices 0, 1 or 2 takes the
                    // full attack.
                    range_e[Random.Range(0, range_e.Count)].Hitted(attack);
                }
            }
            // The timer resets on every check, so an empty scan still costs a full attack_time.
            t = 0;
        }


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
            // A missing report target or DeathReport component is skipped without error.
            DeathReportTarget?.GetComponent<DeathReport>()?.ReportDeath();
            Destroy(gameObject);
        }

        soundManager.Hitted_Sound();
        unitAnimation.PlayHitted_Animation();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = attack_radius_color;
        Gizmos.DrawWireSphere(transform.position, attack_radius);
        // Small circle marking where shots spawn.
        Gizmos.DrawWireSphere(transform.position+new Vector3(0,high_In,0),0.3f);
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
