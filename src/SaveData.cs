using UnityEngine;

public class SaveData : MonoBehaviour
{
    public static int level;
    public static int coinCount;
    public static int[] roleCounts;
    static SaveData instance;
    // Start is called before the first frame update
    void Start()
    {
        // Only the first SaveData sets the defaults and is kept; one that its scene brings again
        // is dropped, so the saved values stay.
        if (instance != null) { Destroy(gameObject); return; }
        instance = this;
        level = 1;
        coinCount = 100;
        roleCounts = new int[5] { 5, 5, 5, 5,5};
        //跨场景数据存储
        DontDestroyOnLoad(this.gameObject);
    }
}
