/*
 * Drives a four-direction walk animation from an A* AIPath agent: each frame the dominant axis of
 * the desired velocity picks one of the Animation_ methods, which set the Animator's Return,
 * UpDown and RightLeft parameters and, for horizontal moves, mirror the sprite by swapping
 * localScale between the starting scale and its x-negated copy.
 */
using UnityEngine;
using Pathfinding;

public class TestUnitAnimation : MonoBehaviour
{
    private Animator animator;
    private Transform transform;
    public AIPath aiPath;
    private Vector3 oriScale;
    private Vector3 theScale;


    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        transform = GetComponent<Transform>();
        oriScale = transform.localScale;
        theScale = transform.localScale;
        // theScale is the starting scale mirrored on x; Animation_Left applies it and
        // Animation_Right restores oriScale.
        theScale.x *= -1;
    }

    // Update is called once per frame
    void Update()
    {
        // An axis wins only if it beats the other by more than 0.1: velocity (1, 0.5) goes
        // horizontal and, with positive x, calls Animation_Left, while (0.5, 0.45) falls through
        // to idle.
        if (Mathf.Abs(aiPath.desiredVelocity.x) > (Mathf.Abs(aiPath.desiredVelocity.y) + 0.1f))
        {
            if (aiPath.desiredVelocity.x >= 0.01f)
            {
                Animation_Left();
            }
            else if (aiPath.desiredVelocity.x <= -0.01f)
            {
                Animation_Right();
            }
        }
        else if (Mathf.Abs(aiPath.desiredVelocity.y) > (Mathf.Abs(aiPath.desiredVelocity.x) + 0.1f))
        {
            if (aiPath.desiredVelocity.y >= 0.01f)
            {
                Animation_Up();
            }
            else if (aiPath.desiredVelocity.y <= -0.01f)
            {
                Animation_Down();
            }
        }
        else
        {
            Animation_Idle();
        }
    }
    
    public void Animation_Idle()
    {
        // Idle zeroes both direction floats but leaves localScale as the last horizontal move set
        // it.
        animator.SetBool("Return", true);
        animator.SetFloat("UpDown", 0);
        animator.SetFloat("RightLeft", 0);
    }
    public void Animation_Up()
    {
        animator.SetBool("Return", false);
        animator.SetFloat("UpDown", 1);
        animator.SetFloat("RightLeft", 0);
        Debug.Log("移动动画向上");
    }

    public void Animation_Down()
    {
        animator.SetBool("Return", false);
        animator.SetFloat("UpDown", -1);
        animator.SetFloat("RightLeft", 0);
        Debug.Log("移动动画向下");
    }

    public void Animation_Right()
    {
        animator.SetBool("Return", false);
        animator.SetFloat("RightLeft", -1);
        animator.SetFloat("UpDown", 0);
        transform.localScale = oriScale;
        Debug.Log("移动动画向右");
    }

    public void Animation_Left()
    {
        animator.SetBool("Return", false);
        animator.SetFloat("RightLeft", 1);
        animator.SetFloat("UpDown", 0);
        transform.localScale = theScale;
        Debug.Log("移动动画向左");
    }
}
