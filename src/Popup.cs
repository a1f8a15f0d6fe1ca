using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Popup : MonoBehaviour {
    public GameObject Panel;

    public void SetPopup(string text) {
        Panel.SetActive(true);
        Panel.GetComponentInChildren<Text>().text = text;
        // Returns to MainScene after four seconds; Invoke uses scaled time.
        Invoke("LoadLevel", 4.0f);
    }

    private void LoadLevel() {
        SceneManager.LoadSceneAsync("MainScene");
    }
}
