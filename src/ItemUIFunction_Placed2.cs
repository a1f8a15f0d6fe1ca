/*
 * Spawns the prefab at the mouse's world position, with z set to zero, on every use with no stock
 * limit, and adds the copy to BattleManagement's steerable list.
 */
using UnityEngine;

/*以摆放mono类型物体为基础*/
public class ItemUIFunction_Placed2 : MonoBehaviour,ItemUIFunction
{
    public GameObject PlacedGameObject;

    public void usefunction()
    {
        Vector3 tarVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tarVector.z = 0;
        var Target = Instantiate(PlacedGameObject, tarVector, new Quaternion(0, 0, 0, 0));
        Debug.Log("放置时鼠标位置" + Input.mousePosition + "对应的世界坐标为" + tarVector);
        BattleManagement.Instance.Add_Steerablelist(Target);
    }

}
