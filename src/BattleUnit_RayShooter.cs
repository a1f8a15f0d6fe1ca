using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class BattleUnit_RayShooter : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
