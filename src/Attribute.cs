/*
 * Stores one unit's combat stats, which MainController.InitializeAttribute fills. HP changes go
 * through InfluenceHP, which keeps HP between 0 and MaxHP and calls MainController.Death when HP
 * reaches 0.
 */
using UnityEngine;

public class Attribute : MonoBehaviour
{
    private float MaxHP;             //最大血量
    private float HP;               //当前血量
    private float AttackPower;      //攻击力
    private float AttackDistance;   //攻击距离
    private float AttackSpeed;      //攻速
    private float MoveSpeed;        //移速

    MainController mainController;

    private void Start() 
    {
        // Cached for the Death call in InfluenceHP.
        mainController = this.gameObject.GetComponent<MainController>();
    }

    public float getHP(){return HP;}
    public void setHP(float hp) {HP = hp;}
    public float getAttackPower() { return AttackPower; }
    public void setAttackPower(float attackpower) { AttackPower = attackpower; }
    public float getMaxHP() { return MaxHP; }
    public void setMaxHP(float maxhp) { MaxHP = maxhp; }
    public float getAttackDistance() { return AttackDistance; }
    public void setAttackDistance(float attackdistance) { AttackDistance = attackdistance; }
    public float getAttackSpeed() { return AttackSpeed; }
    public void setAttackSpeed(float attackspeed) { AttackSpeed = attackspeed; }
    public float getMoveSpeed() { return MoveSpeed; }
    public void setMoveSpeed(float movespeed) { MoveSpeed = movespeed; }

    //对属性造成影响（如 被攻击、治疗等）
    public void InfluenceHP(float value) {
        if(value >= 0) {
            // Healing caps at MaxHP: HP 95 plus 10 with MaxHP 100 gives 100.
            HP = (HP + value) < MaxHP ? (HP + value) : MaxHP;
        }
        else {
            // Reaching exactly zero counts as death: HP 10 taking -10 sets HP to 0 and calls
            // Death.
            if((HP + value) > 0) {
                HP += value;
            }
            else {
                HP = 0;
                mainController.Death();
            }
        }
    }
}
