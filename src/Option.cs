/*
 * PlayGame activates the GameObject that carries this component.
 */
using UnityEngine;

public class Option : MonoBehaviour
{
    public void PlayGame()
    {
        this.gameObject.SetActive(true);
    }
}
