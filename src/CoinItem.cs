using UnityEngine;

public class CoinItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player"))//撞击到标签为Player的物体
        {
            // Each coin adds 100 to the shared static count; needs a 2D trigger collider.
            CoinUI.CurrentCoinQuantity += 100;
            Destroy(gameObject);//销毁自身
        }
    }
}
