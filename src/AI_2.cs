/*
 * Runs the same battle loop as the other AI, with three differences. The enemy array is fetched
 * once in EnableAI and reused for every later search. The agent is stopped while attacking and
 * restarted when moving. An attack also needs a clear NavMesh line to the target. No popup is
 * raised at the end, and animator parameters are set without checking UseAnimation.
 */
using UnityEngine;
using UnityEngine.AI;

public class AI_2 : MonoBehaviour {
    GameObject[] Enemys;    //场上敌人
    MainController mainController;  //主控组件
    Attribute attribute;            //角色属性
    bool Enable;                    //是否允许AI操作
    GameObject Target;         //攻击目标
    bool isClose;             //是否在攻击目标范围内
    NavMeshAgent agent;             //寻路组件
    Animator CharacterAnimation;    //角色动画

    public void EnableAI(bool enable) {
        mainController = this.gameObject.GetComponent<MainController>();
        Enemys = mainController.getEnemys();
        attribute = this.gameObject.GetComponent<Attribute>();
        Target = GetNearestTarget(Enemys);
        if (Target == null) return;
        CharacterAnimation = this.gameObject.GetComponent<Animator>();
        agent = this.GetComponent<NavMeshAgent>();
        agent.autoBraking = true;
        // The stopping distance comes from the agent's own size, not the attack range; radius 0.5
        // gives 1.
        agent.stoppingDistance = agent.radius*2;
        agent.updateRotation = false;
        agent.enabled = true;
        Enable = enable;
    }

    void Update() {
        if (Enable && !isClose) {
            MoveToTarget();
        }
    }

    void MoveToTarget() {
        if (Target == null) {
            Target = GetNearestTarget(Enemys);
            if (Target == null) {
                Debug.Log("战斗结束");
                Enable = false;
                return;
            }
        }
        agent.SetDestination(Target.transform.position);
        // Resumes the agent that AttackTarget stopped, once the target is out of range again.
        agent.isStopped = false;
        CharacterAnimation.SetBool("Moving", true);
        NavMeshHit meshhit;
        // agent.Raycast returns true when the straight NavMesh path to the target is blocked, so
        // an attack needs both range and an unobstructed line.
        if((this.transform.position - Target.transform.position).sqrMagnitude <= (attribute.getAttackDistance() - 0.5f) * (attribute.getAttackDistance() - 0.5f)
            && !agent.Raycast(Target.transform.position, out meshhit)) 
        {
            Debug.Log("ok");
            isClose = true;
            CharacterAnimation.SetBool("Moving", false);
            // Holds the agent in place during the Invoke-driven attack chain.
            agent.isStopped = true;
            AttackTarget();
        }
    }

    void AttackTarget() {
        CharacterAnimation.SetBool("Attacking", true);
        if (Target != null) {
            Target.SendMessage("BeAttack", -attribute.getAttackPower());
            if ((this.transform.position - Target.transform.position).sqrMagnitude < (attribute.getAttackDistance() - 0.5f) * (attribute.getAttackDistance() - 0.5f)) {
                // The attack is rescheduled every 1/AttackSpeed seconds while the target is still
                // in range.
                Invoke("AttackTarget", 1.0f / attribute.getAttackSpeed());
            } else {
                isClose = false;
            }
        }else {
            CharacterAnimation.SetBool("Attacking", false);
            CancelInvoke();
            // Searches the array cached by EnableAI, not a fresh copy from MainController.
            Target = GetNearestTarget(Enemys);
            if (Target == null) {
                Debug.Log("战斗结束");
                CharacterAnimation.SetBool("End", true);
                Enable = false;
                return;
            }
            isClose = false;
        }
    }

    /// <summary>
    /// Returns the nearest non-null entry of TargetList by squared distance. Ties keep the earlier
    /// index, and a null or empty list gives null.
    /// </summary>
    public GameObject GetNearestTarget(GameObject[] TargetList) {
        if (TargetList == null) return null;
        GameObject g = null;
        for (int i = 0; i < TargetList.Length; i++) {
            if (TargetList[i] != null) {
                if (g == null) {
                    g = TargetList[i];
                }
                g = (TargetList[i].transform.position - this.gameObject.transform.position).sqrMagnitude < (g.transform.position - this.gameObject.transform.position).sqrMagnitude
                    ? TargetList[i] : g;
            }
        }
        return g;
    }
}
