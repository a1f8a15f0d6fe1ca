using System.Collections.Generic;
using UnityEngine;

public class ItemUIFunction_Clear : MonoBehaviour,ItemUIFunction
{
    public List<GameObject> resetlist = new List<GameObject>();
    public void usefunction()
    {
        // Clears the steerable list first, then refills every listed Placed item's count, so both
        // reset on the same click.
        BattleManagement.Instance.Clear_Steerablelist();
        resetnum();
    }

    public void resetnum()
    {
        foreach(GameObject g in resetlist)
        {
            // Entries without an ItemUIFunction_Placed component are skipped by the
            // null-conditional.
            g.GetComponent<ItemUIFunction_Placed>()?.ReSetNnm();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
