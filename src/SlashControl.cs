using UnityEngine;

public class SlashControl : MonoBehaviour
{
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayAnimation()
    {
        // The Animator needs a trigger parameter named "Play".
        animator.SetTrigger("Play");

    }


}
