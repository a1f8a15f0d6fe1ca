/*
 * Spawns a copy of a prefab at the mouse's world position, with z set to zero, and adds it to
 * BattleManagement's steerable list. In spend mode every use spawns. Otherwise a stock limits how
 * many uses spawn; the stock is filled from number_of_total at Start or by ReSetNnm, and
 * number_text shows it.
 */
using UnityEngine;
using TMPro;

/*以摆放mono类型物体为基础*/
public class ItemUIFunction_Placed : MonoBehaviour,ItemUIFunction
{
    public GameObject PlacedGameObject;
    public TextMeshProUGUI number_text;
    public int number_of_total;
    /// <summary>
    /// Remaining stock; it only drops in non-spend mode and is refilled to number_of_total.
    /// </summary>
    private int number_own;
    public bool if_Spend_mode;

    public void usefunction()
    {
        if(if_Spend_mode)
        {
            Vector3 tarVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tarVector.z = 0;
            var Target = Instantiate(PlacedGameObject, tarVector, new Quaternion(0, 0, 0, 0));
            Debug.Log("放置时鼠标位置" + Input.mousePosition + "对应的世界坐标为" + tarVector);
            BattleManagement.Instance.Add_Steerablelist(Target);
            return;
        }

        // With the stock at 0 the call does nothing; e.g. a total of 3 allows three placements
        // before ReSetNnm.
        if(number_own >= 1)
        {
            Vector3 tarVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            tarVector.z = 0;
            var Target = Instantiate(PlacedGameObject, tarVector, new Quaternion(0, 0, 0, 0));
            Debug.Log("放置时鼠标位置" + Input.mousePosition + "对应的世界坐标为" + tarVector);
            BattleManagement.Instance.Add_Steerablelist(Target);
            number_own--;
            number_text.text = number_own.ToString();
        }
    }

    public void ReSetNnm()
    {
        number_own = number_of_total;
        number_text.text = number_own.ToString();
    }







    // Start is called before the first frame update
    void Start()
    {
        number_own = number_of_total;
        number_text.text = number_own.ToString();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
