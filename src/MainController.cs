/*
 * Sets up and serves one combat unit. On Start, or on MyInit for units configured at runtime, the
 * inspector values are copied into the Attribute component and EnableAI is sent to the object's AI
 * scripts. Incoming BeAttack messages play the Injury animation and pass the value to Attribute,
 * which calls Death at zero HP; Death destroys the object. getEnemys returns the opposing array
 * from the Monsters component on the object tagged MonsterController.
 */
using UnityEngine;

public class MainController : MonoBehaviour {
    //初始属性
    public float MaxHP = 100;
    public float AttackPower = 10;
    public float AttackDistance = 2;
    public float AttackSpeed = 1;
    public float MoveSpeed = 3;

    public bool isPlayer = true;                                    //我的阵营
    public Sprite CharacterSprite;                                  //我的精灵
    public bool UseAnimation;                                       //我是否使用动画
    public RuntimeAnimatorController DefaultRAC;                    //默认的动画控制器

    Attribute attribute;                                            //属性组件
    Animator CharacterAnimation;                                    //动画组件
    SpriteRenderer MySpriteRenderer;                                //精灵渲染器

    private void Start() {
        attribute = this.gameObject.GetComponent<Attribute>();
        CharacterAnimation = this.gameObject.GetComponent<Animator>();
        MySpriteRenderer = this.gameObject.GetComponentInChildren<SpriteRenderer>();
        // Attributes must be set before the AI is enabled, because EnableAI reads the attack
        // distance.
        InitializeAttribute(attribute);
        setAIEnable(true);
    }

    //初始化属性(默认值只读)
    void InitializeAttribute(Attribute attribute) {
        attribute.setMaxHP(MaxHP);
        attribute.setHP(MaxHP);
        attribute.setAttackPower(AttackPower);
        attribute.setAttackDistance(AttackDistance);
        attribute.setAttackSpeed(AttackSpeed);
        attribute.setMoveSpeed(MoveSpeed);
    }

    //死亡
    public void Death() {
        Debug.Log(this.gameObject.name + " GG :( ");
        Destroy(this.gameObject);
    }

    //开启AI
    public void setAIEnable(bool enable) {
        // SendMessage calls EnableAI on every component of this object that defines it and, by
        // default, logs an error when none does.
        this.gameObject.SendMessage("EnableAI", enable);
    }

    //受到攻击
    public void BeAttack(float value) {
        Debug.Log(this.gameObject.name + "受到了" + value.ToString() + "点伤害");
        CharacterAnimation.Play("Injury");
        attribute.InfluenceHP(value);
    }
    
    //自定义属性，角色图像和动画控制器初始化
    public void MyInit(float MaxHP, float AttackPower, float AttackDistance, float AttackSpeed, float MoveSpeed,
        Sprite CharacterSprite, RuntimeAnimatorController AnimatorController) 
    {
        // Components are fetched again because MyInit can run before this object's Start has
        // cached them.
        attribute = this.gameObject.GetComponent<Attribute>();
        CharacterAnimation = this.gameObject.GetComponent<Animator>();
        MySpriteRenderer = this.gameObject.GetComponentInChildren<SpriteRenderer>();

        this.MaxHP = MaxHP;
        this.AttackPower = AttackPower;
        this.AttackDistance = AttackDistance;
        this.AttackSpeed = AttackSpeed;
        this.MoveSpeed = MoveSpeed;
        this.CharacterSprite = CharacterSprite;
        // Without a controller the default one is used and UseAnimation is cleared, which makes
        // AI_1 skip its animator parameters.
        if (AnimatorController != null) {
            this.CharacterAnimation.runtimeAnimatorController = AnimatorController;
            UseAnimation = true;
        } else {
            this.CharacterAnimation.runtimeAnimatorController = DefaultRAC;
            UseAnimation = false;
        }
        if (CharacterSprite != null) {
            this.MySpriteRenderer.sprite = CharacterSprite;
            this.MySpriteRenderer.gameObject.transform.localEulerAngles = new Vector3(-90, 180, 0);
        }
        InitializeAttribute(attribute);
        setAIEnable(true);
        // Every unit set up here joins PlayerMonsters, whatever isPlayer holds.
        GameObject.FindWithTag("MonsterController").GetComponent<Monsters>().AddPlayerMonster(this.gameObject);
    }

    //获取敌人列表
    public GameObject[] getEnemys() {
        // Player units fight AIMonsters; all others fight PlayerMonsters.
        if (isPlayer) {
            return GameObject.FindWithTag("MonsterController").GetComponent<Monsters>().AIMonsters;
        } else {
            return GameObject.FindWithTag("MonsterController").GetComponent<Monsters>().PlayerMonsters;
        }
    }
}
