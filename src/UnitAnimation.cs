using UnityEngine;

public class UnitAnimation : MonoBehaviour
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

    public void PlayHitted_Animation()
    {
        // The Animator needs a trigger parameter named "Hitted".
        animator.SetTrigger("Hitted");


    }
}
