using UnityEngine;

public class Music : MonoBehaviour
{

    AudioSource au;
    // Use this for initialization
    void Start()
    {
        au = GetComponent<AudioSource> ();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // PauseMenu also reacts to Escape, so music and pause toggle together when both are in
            // the scene.
            if (au.isPlaying)
            {
                au.enabled = false;
            }
            else
            {
                au.enabled = true;
            }

        }
    }
}
