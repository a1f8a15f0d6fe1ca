using UnityEngine;

public class MouseDebug : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = GetMouseWorldPos();

    }


    public Vector3 GetMouseWorldPos()
    {
        // The z value is flattened to 0 so the follower stays on the 2D play plane.
        Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        vector.z = 0;
        return vector;
    }
}
