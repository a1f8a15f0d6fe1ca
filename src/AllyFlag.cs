/*
 * Lets the player drag the flag with the mouse, and sets the animator's "Slash" flag while the
 * cursor is over its collider.
 */
using UnityEngine;

public class AllyFlag : MonoBehaviour
{
    Vector2 mousepos;
    Vector2 distance;
    public Animator flag_animator;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseDown()
    {
        // Stores the offset from the cursor to the flag when pressed, so dragging keeps that
        // offset instead of snapping the flag's centre onto the cursor.
        distance = new Vector2(transform.position.x, transform.position.y) - mousepos;


    }

    void OnMouseDrag()
    {
        transform.position = mousepos + distance;
    }
    void OnMouseEnter()
    {
        flag_animator.SetBool("Slash",true);
    }
    void OnMouseExit()
    {
        flag_animator.SetBool("Slash", false);

    }

}
