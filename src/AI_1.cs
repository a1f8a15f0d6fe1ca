/*
 * Runs one unit's battle behaviour on a NavMesh. EnableAI picks the nearest enemy and configures
 * the NavMeshAgent. Update then steers toward that target until it is within attack distance minus
 * 0.5, where AttackTarget takes over and repeats itself through Invoke. isClose switches between
 * the two: false means Update moves the unit, true means the Invoke chain attacks. When no enemy
 * is left, a victory or defeat popup is shown according to isPlayer, and Enable is cleared, which
 * halts everything.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class AI_1 : MonoBehaviour {
    GameObject[] Enemys;
    MainController mainController;
    Attribute attribute;
    bool Enable;
    GameObject Target;
    bool isClose;
    NavMeshAgent agent;
    Animator CharacterAnimation;

    /// <summary>
    /// Reached through SendMessage from MainController.setAIEnable. If no enemy exists yet, it
    /// returns before touching the agent and leaves Enable false, so Update stays idle.
    /// </summary>
    public void EnableAI(bool enable) {
        mainController = this.gameObject.GetComponent<MainController>();
        Enemys = mainController.getEnemys();
        attribute = this.gameObject.GetComponent<Attribute>();
        Target = GetNearestTarget();
        if (Target == null) return;
        CharacterAnimation = this.gameObject.GetComponent<Animator>();
        agent = this.GetComponent<NavMeshAgent>();
        agent.autoBraking = true;
        // The agent stops at the same radius the attack check uses; AttackDistance 2 gives 1.5.
        agent.stoppingDistance = attribute.getAttackDistance() - 0.5f;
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
        if(Target == null) {
            Target = GetNearestTarget();
            if (Target == null) {
                Debug.Log("战斗结束");
                if (mainController.isPlayer) {
                    if (GameObject.FindWithTag("Popup")) {
                        GameObject.FindWithTag("Popup").GetComponent<Popup>().SetPopup("战斗胜利");
                    }
                } else {
                    if (GameObject.FindWithTag("Popup")) {
                        GameObject.FindWithTag("Popup").GetComponent<Popup>().SetPopup("战斗失败");
                    }
                }
                Enable = false;
                return;
            }
        }
        agent.SetDestination(Target.transform.position);
        if (mainController.UseAnimation)
            CharacterAnimation.SetBool("Moving", true);

        // Squared distances avoid a square root. With AttackDistance 2 the bound is 1.5 squared,
        // 2.25, so a target 1.4 away (1.96) starts the attack.
        if ((this.transform.position - Target.transform.position).sqrMagnitude <= (attribute.getAttackDistance() - 0.5f) * (attribute.getAttackDistance() - 0.5f)) {
            Debug.Log("ok");
            isClose = true;
            if(mainController.UseAnimation)
                CharacterAnimation.SetBool("Moving", false);
            AttackTarget();
        }
    }

    void AttackTarget() {
        if (mainController.UseAnimation)
            CharacterAnimation.SetBool("Attacking", true);


        if (Target != null) {
            // The damage is sent as a negative value because Attribute.InfluenceHP treats negative
            // values as harm; the target's MainController.BeAttack receives it.
            Target.SendMessage("BeAttack", -attribute.getAttackPower());
            if ((this.transform.position - Target.transform.position).sqrMagnitude < (attribute.getAttackDistance() - 0.5f) * (attribute.getAttackDistance() - 0.5f)) {
                // The next hit comes after 1/AttackSpeed seconds; AttackSpeed 2 gives a hit every
                // 0.5 s.
                Invoke("AttackTarget", 1.0f / attribute.getAttackSpeed());
            } else {
                isClose = false;
            }
        } else {
            // A destroyed target compares equal to null in Unity, so pending attack invokes are
            // cancelled before a new target is chosen.
            if(mainController.UseAnimation)
                CharacterAnimation.SetBool("Attacking", false);
            CancelInvoke();
            Target = GetNearestTarget();
            if (Target == null) {
                Debug.Log("战斗结束");
                if (mainController.isPlayer) {
                    if (GameObject.FindWithTag("Popup")) {
                        GameObject.FindWithTag("Popup").GetComponent<Popup>().SetPopup("战斗胜利");
                    }
                } else {
                    if (GameObject.FindWithTag("Popup")) {
                        GameObject.FindWithTag("Popup").GetComponent<Popup>().SetPopup("战斗失败");
                    }
                }
                if (mainController.UseAnimation)
                    CharacterAnimation.SetBool("End", true);
                Enable = false;
                return;
            }
            isClose = false;
        }
    }

    /// <summary>
    /// Rereads the enemy array on each call and skips destroyed entries. The first live entry seeds
    /// the pick, and a later one replaces it only when strictly closer, so ties keep the earlier
    /// one; distances 3, 1, 1 pick the second. Returns null for a null, empty or all-dead list.
    /// </summary>
    public GameObject GetNearestTarget() {
        Enemys = mainController.getEnemys();
        if (Enemys == null) return null;
        GameObject g = null;
        for (int i = 0; i < Enemys.Length; i++) {
            if (Enemys[i] != null) {
                if(g == null) {
                    g = Enemys[i];
                }
                g = (Enemys[i].transform.position - this.gameObject.transform.position).sqrMagnitude < (g.transform.position - this.gameObject.transform.position).sqrMagnitude 
                    ? Enemys[i] : g;
            }
        }
        return g;
    }
}
