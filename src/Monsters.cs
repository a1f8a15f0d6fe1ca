/*
 * Holds the two opposing unit arrays read by getEnemys. AddPlayerMonster replaces PlayerMonsters
 * with a copy one slot longer that holds the new unit last.
 */
using UnityEngine;

public class Monsters : MonoBehaviour {
    //敌人列表
    public GameObject[] AIMonsters;
    public GameObject[] PlayerMonsters;

    
    public void AddPlayerMonster(GameObject target) {
        Debug.Log("生成");
        System.Array.Resize(ref PlayerMonsters, PlayerMonsters.Length + 1);
        PlayerMonsters[PlayerMonsters.Length - 1] = target;
    }
}
