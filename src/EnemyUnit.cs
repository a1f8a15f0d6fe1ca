using UnityEngine;

public class EnemyUnit : MonoBehaviour
{
    public GameObject jumppanel;

    // Start is called before the first frame update
    void Start()
    {
        jumppanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("有其他的物体" + collision.gameObject.name + "进入了该物体");
        // Any collider entering shows the panel, and any collider leaving hides it, even if
        // another one is still inside.
        jumppanel.SetActive(true);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        jumppanel.SetActive(false);
    }

}
