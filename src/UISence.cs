/*
 * Switches between the main menu panels of an NGUI interface. Start loads the text data, then Init
 * sets which panels are visible, routes button clicks to ButtonClick and initialises the
 * UIWujiangHandle on UIPanel_wujiang_handle. ButtonClick dispatches on the clicked object's name.
 * ChangePanel hides currentForm and shows the requested panel, so currentForm holds the last panel
 * passed to it.
 */
using System;
using UnityEngine;





public class UISence : MonoBehaviour
{
    //英雄界面UI实例
    public GameObject UIPanel_baoguo, UIPanel_jitan, UIPanel_main, UIPanel_shouye, UIPanel_wujiang_handle, UIpanel_yixong, UIpanel_guanka;
    public GameObject EnumTop, Enum;
    public GameObject[] Button;
    public GameObject zhenrong,UI_CurrentHero,Button_return;

    GameObject currentForm;
    public string Next_SenceName;
    void Start()
    {
        // Must come before Init, because Init calls UIWujiangHandle.Init, which builds hero cards
        // from GetTextDate's ListData.
        GetTextDate.getinstance().LoadTextFile();
        Init();
    }

    public void Init()
    {
        UIPanel_baoguo.SetActive(false);
        UIPanel_jitan.SetActive(false);
        UIpanel_yixong.SetActive(false);
        UIPanel_shouye.SetActive(true);
        UIPanel_main.SetActive(true);
        // currentForm must point at a panel before any ChangePanel call, since ChangePanel
        // deactivates it first.
        currentForm = UIPanel_shouye;
        //给数组中所有按钮绑定方法
        if (Button!=null)
        {
            foreach(GameObject obj in Button)
            {
                UIEventListener.Get(obj).onClick += this.ButtonClick;
            }
        }
        UIEventListener.Get(Button_return).onClick += this.ButtonClick;
        UIPanel_wujiang_handle.gameObject.GetComponent<UIWujiangHandle>().Init();
    }

    //按钮绑定事件
    public void ButtonClick(GameObject go) {
        // Dispatch is by GameObject name, so renaming a button in the scene means none of these
        // cases runs for it.
        switch (go.name)
        {
            case "Enum1":
                ChangePanel(UIPanel_shouye);
                break;
            case "Enum2":
                ChangePanel(UIpanel_yixong);
                UIEventListener.Get(zhenrong).onClick += this.ButtonClick;
                break;
            case "Enum3":
                ChangePanel(UIPanel_baoguo);
                break;
            case "Enum4":
                ChangePanel(UIPanel_jitan);
                break;
            case "Button_zhenrong":
                ChangePanel(UI_CurrentHero);
                Debug.Log("fdsa");
                break;
            case "ChangeSenceButton":
                // Hides the main panel and the current one to show the level panel; currentForm is
                // left as it was.
                UIPanel_main.SetActive(false);
                currentForm.SetActive(false);
                UIpanel_guanka.SetActive(true);
                break;
            case "fanhui_button":
                button_return();
                break;

        }



    }

    //返回按钮回调事件
    private void button_return()
    {
        //如果点击的是界面中部的返回，就返回首页界面
        if (Enum.activeSelf)
        {
            ChangePanel(UIPanel_shouye);
        }
        
        // Both checks run in turn. The hero panel is reached with Enum hidden, because ChangePanel
        // hides Enum for it, so this branch returns to the yixong panel and shows Enum again.
        if (UI_CurrentHero.activeSelf)
        {
            UI_CurrentHero.SetActive(false);
            ChangePanel(UIpanel_yixong);
            Enum.SetActive(true);
        }
        

    }


    //隐藏当前形态，启动新形态
    public void ChangePanel(GameObject UIPanel) {
        
        // Returning early keeps currentForm unchanged when the target is already shown, for
        // example clicking Enum1 while the home panel is visible.
        if (UIPanel.activeSelf == true)
        {
            //结束当前函数。
            return;
        }
        currentForm.SetActive(false);
        //如果新界面是英雄界面就隐藏Enum
        if (UIPanel.name == UI_CurrentHero.name)
        {
            Enum.SetActive(false);
        }
        //启动新形态界面
        UIPanel.SetActive(true);
        currentForm = UIPanel;

    }
    void time(float t)   {

    }
    void Update()
    {
       
    }

}
