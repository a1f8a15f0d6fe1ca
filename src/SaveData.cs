using UnityEngine;

public class SaveData : MonoBehaviour
{
    public static int level;
    public static int coinCount;
    public static int[] roleCounts;
    // Start is called before the first frame update
    void Start()
    {
        // Every SaveData that starts resets these statics to these defaults.
        level = 1;
        coinCount = 100;
        roleCounts = new int[5] { 5, 5, 5, 5,5};
        //跨场景数据存储
        DontDestroyOnLoad(this.gameObject);
    }
}
