/*
 * Starts the battle when used: it sets BattleManagement's battle flag, begins its money and
 * monster routines, swaps the pre-battle UI and guide for the in-battle ones, and plays the battle
 * music.
 */
using UnityEngine;

public class ItemUIFunction_StartGame : MonoBehaviour,ItemUIFunction
{
    public GameObject BattleBeforeUIItem;
    public GameObject BattleStartUItem;
    public GameObject Guide1;
    public GameObject Guide2;

    [SerializeField] private AudioSource battlemusic;
    public void usefunction()
    {
        BattleManagement.Instance.Battle_start = true;
        BattleManagement.Instance.Start_Func_AddMoney();
        BattleManagement.Instance.Start_Func_MonsterCome();

        BattleBeforeUIItem.SetActive(false);
        BattleStartUItem.SetActive(true);

        Guide1.SetActive(false);
        Guide2.SetActive(true);

        battlemusic.Play();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the in-battle UI and the second guide hidden until usefunction shows them.
        BattleStartUItem.SetActive(false);
        Guide2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
