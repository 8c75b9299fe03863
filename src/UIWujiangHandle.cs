/*
 * Drives the hero browser. Init binds its buttons to ButtonClick and instantiates 49 cards from
 * the first 49 hero_data entries of GetTextDate, keeping them in CardList. Race buttons call
 * ChangeDiffRace, which moves cards between the grid and the Warehouse parent and lays the grid
 * out again. changeIconToValue switches to the detail panel and fills labels and stars through
 * initherovalue. re_bt_checked holds the side-panel element currently slid in. button_check tweens
 * it out and the new one in, and button_return uses it to step back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class UIWujiangHandle : MonoBehaviour {
    public GameObject[] UICheckButton, UIRaceButton;
    public UILabel[] UItextvalue;
    public GameObject panelvalue, starts;
    public GameObject UI_Card, UI_CardDeck, UI_CheckButton, UI_Current_Hero, UI_jingjie_UP, UI_Play_Up, UI_Skill_UP, UI_Star_Up;
    public GameObject Enum,UI_panelyingxiong,UI_button_starup,UI_button_return,Warehouse;
    /// <summary>
    /// Every instantiated card, under whichever parent it currently sits; ChangeDiffRace walks this
    /// list.
    /// </summary>
    private List<GameObject> CardList;
    public GameObject Card_Parent;
    public UIGrid uigrid;
    /// <summary>
    /// Star count of the hero last matched in initherovalue; it keeps its old value when no name
    /// matches.
    /// </summary>
    private int starlevel;

    /// <summary>
    /// Side-panel element currently tweened into view; it starts as UI_CheckButton, and
    /// button_return compares it with that by name.
    /// </summary>
    private GameObject re_bt_checked;
    void Start()
    {

    }

    /// <summary>
    /// Must run before any click or changeIconToValue call, since it creates the cards and sets
    /// re_bt_checked.
    /// </summary>
    public void Init()
    {
        //绑定按钮
        UIEventListener.Get(UI_button_starup).onClick += this.ButtonClick;
        UIEventListener.Get(UI_button_return).onClick += this.ButtonClick;
        foreach (GameObject UICheckButton in UICheckButton)
        {
            UIEventListener.Get(UICheckButton).onClick += this.ButtonClick;
        }
        foreach (GameObject UIRaceButton in UIRaceButton)
        {
            UIEventListener.Get(UIRaceButton).onClick += this.ButtonClick;
        }
        //生成查询界面上的卡牌
        initHeroCard();
        //获得子卡牌界面Grid用于布局
        uigrid = Card_Parent.GetComponent<UIGrid>();
        //初始化返回按钮index
        re_bt_checked = UI_CheckButton;
        
    }

    //把武将数据录入，在UI界面卡牌上初始化
    void initHeroCard() {
        CardList = new List<GameObject>();
        CardList.Clear();
        // Assumes ListData holds at least 49 entries and that each one is a hero_data.
        for (int i = 0; i < 49; i++)
        {
            
            // Each card is a new copy of the Card_1 prefab. After it is parented to Card_Parent,
            // its local scale is set back to 1 so that it is sized relative to that parent.
            GameObject cardobj = GameObject.Instantiate(Resources.Load("Prefab/Card_1")) as GameObject;
            cardobj.transform.parent = Card_Parent.transform;
            cardobj.transform.localScale = new Vector3(1,1,1);
            // The Race field is what ChangeDiffRace filters on; HeroName and HeroRace are the
            // labels shown on the card.
            cardobj.transform.GetComponent<HeroCard>().Race = ((hero_data)GetTextDate.getinstance().ListData[i]).Race;
            cardobj.transform.GetComponent<HeroCard>().HeroName.text = ((hero_data)GetTextDate.getinstance().ListData[i]).Name;
            cardobj.transform.GetComponent<HeroCard>().HeroRace.text = ((hero_data)GetTextDate.getinstance().ListData[i]).Race;
            CardList.Add(cardobj);
        }
    }

    /// <summary>
    /// Scans the 49 entries for a Name equal to str and copies that hero's Attack, Defence, Life,
    /// Strike, Speed and Name into UItextvalue[0] to [5], so that array needs at least six labels.
    /// </summary>
    public void initherovalue(string str) {

        for (int i =0;i<49;i++)
        {
            //通过名字索引。
            if (((hero_data)GetTextDate.getinstance().ListData[i]).Name == str)
            {
                //在面板上进行显示
                UItextvalue[0].text = ((hero_data)GetTextDate.getinstance().ListData[i]).Attack;
                UItextvalue[1].text = ((hero_data)GetTextDate.getinstance().ListData[i]).Defence;
                UItextvalue[2].text = ((hero_data)GetTextDate.getinstance().ListData[i]).Life;
                UItextvalue[3].text = ((hero_data)GetTextDate.getinstance().ListData[i]).Strike;
                UItextvalue[4].text = ((hero_data)GetTextDate.getinstance().ListData[i]).Speed;
                UItextvalue[5].text = ((hero_data)GetTextDate.getinstance().ListData[i]).Name;
                // int.Parse throws a FormatException if the Star text is not an integer.
                starlevel = int.Parse(((hero_data)GetTextDate.getinstance().ListData[i]).Star);
            }
            // This log line and the star refresh below run on each of the 49 iterations. The
            // display therefore ends with starlevel as it stands after the last match. For
            // example, Star "3" enables the first three UISprite children and leaves the rest
            // disabled.
            Debug.Log(starlevel + " starts");
            //显示星星
            foreach (UISprite sprite in starts.GetComponentsInChildren<UISprite>())
            {
                sprite.enabled = false;
            }
            for (int Star= 0; Star < starlevel; Star++)
            {
                // All stars are disabled above, then the first starlevel are enabled here.
                // starlevel must not exceed the number of UISprite children.
                starts.GetComponentsInChildren<UISprite>()[Star].enabled = true;
            }
        }

    }

    /// <summary>
    /// ChangeDiffRace returns at once when the requested race equals this value.
    /// </summary>
    private string rp_string = string.Empty;

    //切换武将在界面目前所显示的种族
    private void ChangeDiffRace(string Race) {
        //如果传进来的string类型等于界面上现有的一样放回，不在执行
        if (rp_string.Equals(Race))
            return;

        //每次改变界面上所显示的人物，执行两步操作
        //1、循环执行武将组，把武将设置为休眠状态
        //2、把休眠状态的武将放到仓库(自己建的一个父节点)，然后再把需要显示在界面上的拉出来，放到界面子节点中显示。
        foreach (GameObject item in CardList)
        {
            // Cards are deactivated first and then re-parented: matching cards go under uigrid and
            // the rest under Warehouse, so the grid holds only the matches.
            item.SetActive(false);
            //先判断是否等于全部，如果等于则全部放出来
            if (Race.Equals("全部"))
            {
                // The 全部 value, sent by Button_1, puts every card back in the grid.
                item.transform.parent = uigrid.transform;
            }
            //不是全部的话，就判断类型，分别显示
            else if (item.transform.GetComponent<HeroCard>().Race.Equals(Race))
            {
                item.transform.parent = uigrid.transform;
            }
            else
            {
                // Warehouse keeps non-matching cards out of the grid, so a later race switch can
                // bring them back without instantiating them again.
                item.transform.parent = Warehouse.transform;
            }
        }
        //重新布局
        uigrid.Reposition();
        // Assumes Card_Parent's direct parent carries a UIScrollView; this scrolls back
        // to the top after the list changes.
        Card_Parent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    

    //按钮绑定事件
    public void ButtonClick(GameObject obj)
    {
        // Button_1 to Button_6 map to race strings that are compared with HeroCard.Race; the panel
        // buttons slide a side element in through button_check.
        switch (obj.name)
        {
            case "Button_1":
                ChangeDiffRace("全部");
                break;
            case "Button_2":
                ChangeDiffRace("魏");
                break;
            case "Button_3":
                ChangeDiffRace("蜀");
                break;
            case "Button_4":
                ChangeDiffRace("吴");
                break;
            case "Button_5":
                ChangeDiffRace("群");
                break;
            case "Button_6":
                ChangeDiffRace("特殊");
                break;
            case "Button_UpLv":
                button_check(UI_Play_Up);
                break;
            case "Button_jingjie":
                button_check(UI_jingjie_UP);
                break;
            case "Button_skill":
                button_check(UI_Skill_UP);
                break;
            case "button_starUp":
                break;
            case "fanhui_button":
                button_return();
                break;

        }



    }

    //返回按钮回调事件
    private void button_return()
    {
        // Acts only while Enum is hidden, as after changeIconToValue. If the check element is the
        // one in view, it leaves the detail view; otherwise it first slides the check element back
        // in.
        if (!Enum.activeSelf)
        {
            //判断右方栏界面层级
            if (this.re_bt_checked.name == UI_CheckButton.name)
            {
                panelvalue.SetActive(false);
                UI_panelyingxiong.SetActive(true);
                Enum.SetActive(true);
            }
            //不等于则，复位。
            else
            {
                button_check(UI_CheckButton);
                Debug.Log("dadsada");
            }
           
        }


    }
    /// <summary>
    /// Hides Enum and the hero list before showing the detail panel; hiding Enum is what lets
    /// button_return act on the next return click.
    /// </summary>
    public void changeIconToValue(string str)
    {
        Enum.SetActive(false);
        UI_panelyingxiong.SetActive(false);
        panelvalue.SetActive(true);
        initherovalue(str);
    }
    //按钮复位
    private void button_check(GameObject go) {
        // The previous element tweens to x 540 in 0.1 s while the new one tweens to x 0 in 0.4 s,
        // both at y 200.
        TweenPosition.Begin(this.re_bt_checked, 0.1f, new Vector3(540f, 200f, 0));
        TweenPosition.Begin(go, 0.4f, new Vector3(0, 200, 0));
        // Updated last, because the first tween still needs the previous element.
        this.re_bt_checked = go;
    }
    void Update()
    {

    }

   
}
