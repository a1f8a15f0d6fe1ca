/*
 * Shows a text asset line by line in a TextMeshPro label: Start shows the first line, each click
 * shows the next one, and the click after the last line deactivates the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class GuideText : MonoBehaviour, IPointerClickHandler
{
    private List<string> textList = new List<string>();
    private TextMeshProUGUI text;
    [Header("文本资源")]
    public TextAsset textfile;
    public int index;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (index < textList.Count)
        {
            text.text = textList[index];
            index += 1;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        GetTextFormFile(textfile);
        text = GetComponent<TextMeshProUGUI>();
        index = 1;
        text.text = textList[0];
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void GetTextFormFile(TextAsset file)
    {
        textList.Clear();
        index = 0;
        // An empty file still splits into one empty string, so textList[0] in Start exists.
        var lineData = file.text.Split('\n');
        foreach (var line in lineData)
        {
            textList.Add(line);
        }
    }
}
