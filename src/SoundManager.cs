/*
 * Plays UI and combat sound effects through one shared AudioSource. Each public method swaps that
 * source's clip to its own clip and restarts playback, so a new sound cuts off whatever was
 * playing and only one of these effects is heard at a time. Other components, such as the UI hover
 * and click handler, call these methods directly.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip selectaudio;
    [SerializeField] private AudioClip erroraudio;
    [SerializeField] private AudioClip hittedaudio;
    [SerializeField] private AudioClip shotaudio;
    [SerializeField] private AudioClip slashaudio;
    [SerializeField] private AudioClip warningaudio;
    [SerializeField] private AudioClip clickaudio;
    [SerializeField] private AudioClip bigslashaudio;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Select_Sound()
    {
        // The clip must be set before Play, because Play starts whatever clip is assigned at that
        // moment from its beginning.
        audioSource.clip = selectaudio;
        audioSource.Play();
    }

    public void SelectError_Sound()
    {
        audioSource.clip = erroraudio;
        audioSource.Play();
    }

    public void Hitted_Sound()
    {
        audioSource.clip = hittedaudio;
        audioSource.Play();
    }

    public void Shot_Sound()
    {
        audioSource.clip = shotaudio;
        audioSource.Play();
    }

    public void Slash_Sound()
    {
        audioSource.clip = slashaudio;
        audioSource.Play();
    }

    public void Warning_Sound()
    {
        audioSource.clip = warningaudio;
        audioSource.Play();
    }

    public void Click_Sound()
    {
        audioSource.clip = clickaudio;
        audioSource.Play();
    }
    public void BigSlash_Sound()
    {
        audioSource.clip = bigslashaudio;
        audioSource.Play();
    }

}
