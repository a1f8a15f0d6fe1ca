using UnityEngine;
using UnityEngine.UI;

public class CoinUI : MonoBehaviour
{
    public int startCoinQuantity;
    public Text coinQuantity;  // 定义游戏物品数量文本
    public static int CurrentCoinQuantity;//当前物品数量

    // Start is called before the first frame update
    void Start()
    {
        // The static count resets whenever any CoinUI starts.
        CurrentCoinQuantity = startCoinQuantity;//初始化物品数量
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame from the static count.
        coinQuantity.text = CurrentCoinQuantity.ToString();//改变物品数量文本文字内容
    }

}
