using UnityEngine;

//使UI元素跟随某物体
public class SetLocation : MonoBehaviour {
    public Transform Target;
    RectTransform rectTrans;
    // Start is called before the first frame update
    void Start()
    {
        rectTrans = this.gameObject.GetComponent<RectTransform>();
        // Sets the position once at Start as well as each frame.
        rectTrans.position = Camera.main.WorldToScreenPoint(Target.position);
    }

    // Update is called once per frame
    void Update()
    {
        // Once Target is destroyed, the element stays at its last screen position.
        if (Target == null) return;
        rectTrans.position = Camera.main.WorldToScreenPoint(Target.position);
    }
}
