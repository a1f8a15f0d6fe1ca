/*
 * Plays the select sound on both mouse press and release over this object's collider.
 */
using UnityEngine;

public class Flagvideo : MonoBehaviour
{
    [SerializeField]
    private SoundManager soundManager;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        soundManager.Select_Sound();
    }
    void OnMouseUp()
    {
        soundManager.Select_Sound();
    }
}
