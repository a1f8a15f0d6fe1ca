/*
 * Shows saved progress in UI text. Start publishes this instance through the static Instance and
 * copies SaveData's level, coins and five role counts into the Text fields. The Get methods parse
 * those texts back into numbers, so the UI text serves as the value store. Instance stays null
 * until this component's Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GsData : MonoBehaviour
{
    //初始化数据
    public static GsData Instance;
    public Text coinText;
    public Text[] roleText = new Text[5];
    public Text levelText;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        SetCoinText(SaveData.coinCount);
        SetLevelText(SaveData.level);
        SetRoleText(SaveData.roleCounts);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public int GetCoinText()
    {
        int q = 0;
        if (coinText != null)
        {
            // int.Parse throws FormatException on text that is not an integer; an unassigned field
            // gives 0.
            q = int.Parse(coinText.text);
        }
        return q;
    }

    public int GetLevelText()
    {
        int q = 0;
        if (levelText != null)
        {
            q = int.Parse(levelText.text);
        }
        return q;
    }

    public int[] GetRoleText()
    {
        int[] q = new int[5];
        if (roleText != null)
        {
            for(int i = 0; i < 5; i++)
            {
                q[i] = int.Parse(roleText[i].text);
            }
        }
        return q;
    }

    public void SetCoinText(int coinCount)
    {
        if (coinText != null)
        {
            coinText.text = coinCount.ToString();
        }

    }

    public void SetLevelText(int level)
    {
        if (levelText != null)
        {
            levelText.text = level.ToString();
        }
    }

    public void SetRoleText(int[] roleCounts)
    {
        if (roleText != null)
        {
            // Assumes five labels and at least five counts, as SaveData.Start creates.
            for(int i = 0; i < 5; i++)
            {
                roleText[i].text = roleCounts[i].ToString();
            }
            
        }
    }
}
