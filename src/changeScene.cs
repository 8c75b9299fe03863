using UnityEngine;

/// <summary>
/// Level select panel: return shows the main menu again; the level buttons set GameGlobalInfo.g_strModelName
/// and load a scene by name.
/// </summary>
public class changeScene : MonoBehaviour
{

    public string nextScene;
    public GameObject UIpanel_guanka,UIpanel_main;
    public GameObject[] returnbutton,button;
    // Use this for initialization
    void Start()
    {
        foreach(GameObject go in returnbutton)
        {
            UIEventListener.Get(go).onClick += this.buttonClick;
        }
        foreach(GameObject go in button)
        {
            UIEventListener.Get(go).onClick += this.buttonClick;
        }
       
    }

    private void buttonClick(GameObject go)
    {
        switch (go.name)
        {
            case "fanhui_button":
                UIpanel_guanka.SetActive(false);
                UIpanel_main.SetActive(true);
                break;
            case "Button1":
                // The model name must be set before LoadLevel, because the next scene reads GameGlobalInfo.g_strModelName
                // after loading.
                GameGlobalInfo.g_strModelName = "zhaoyun";
                UnityEngine.Application.LoadLevel("681");
                break;
            case "Button2":
                GameGlobalInfo.g_strModelName = "sunshangxiang";
                UnityEngine.Application.LoadLevel("681");
                break;
            case "Button3":
                UnityEngine.Application.LoadLevel("s_2");
                break;
            case "Button":
                // An empty nextScene does nothing instead of trying to load a nameless scene; a
                // null nextScene would throw here.
                if (nextScene.Length != 0)
                {
                    UnityEngine.Application.LoadLevel(nextScene);
                }
                break;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
