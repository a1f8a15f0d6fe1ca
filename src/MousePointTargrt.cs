using UnityEngine;

public class MousePointTargrt : MonoBehaviour
{
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The target moves only on the frame the left button goes down, not while it is held.
        if (Input.GetMouseButtonDown(0))
        {
            target.transform.position = GetMouseWorldPos();
        }
    }

    public Vector3 GetMouseWorldPos()
    {
        var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // ScreenToWorldPoint keeps the camera's z, so z is reset to put the target on the 2D
        // plane.
        pos.z = 0;
        return pos;

    }
}
