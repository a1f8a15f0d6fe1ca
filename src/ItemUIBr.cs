using System.Collections.Generic;
using UnityEngine;
//UI表现，表现某个UI生成随机数根据少，然后从表现列表找，没找到就只开启4个
//在此基础上，可以通过激活和关闭
public class ItemUIBr : MonoBehaviour
{
    public List<GameObject> itemuis;
    /// <summary>
    /// itemuis and Lens are not read in this class.
    /// </summary>
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    public float Lens = 10;
}
