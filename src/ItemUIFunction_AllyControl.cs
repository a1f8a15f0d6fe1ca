/*
 * Moves the assigned ally object to the world point under the mouse, with z forced to zero.
 */
using UnityEngine;

/*以摆放mono类型物体为基础*/
public class ItemUIFunction_AllyControl : MonoBehaviour, ItemUIFunction
{
    public GameObject ally;

    public void usefunction()
    {
        Vector3 tarVector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tarVector.z = 0;

        ally.transform.position = tarVector;
    }

}
