/*
 * Destroys its object once time_exit seconds (3 by default) have passed since Start reset the
 * counter.
 */
using UnityEngine;

public class AppearAnimation : MonoBehaviour
{
    [SerializeField]
    public float time_exit=3f;
    [SerializeField]
    public float time;
    void Start()
    {
        time = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;
        if (time >= time_exit)
        {
            Destroy(gameObject);
        }
    }
}
