/*
 * Shows a paid activity panel with its price and, for activity IDs 3 to 6, one highlighted point
 * object; a click reports the ID to the caller. For ID 5, a coroutine waits until the content
 * under point 5 is in place before showing its wings.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using static SheetManager;
using Skill;
public class MoneyReword : MonoBehaviour
{
    public UIButton btn_reword;
    public UILabel lab_price;
    public GameObject o_point6;
    public GameObject o_point3;
    public GameObject o_point4;
    public GameObject o_point5;
    private bool isInit;
    private int id;
    private UnityAction<int> callback;
    private System.Collections.Generic.Dictionary<int, GameObject> points = new System.Collections.Generic.Dictionary<int, GameObject>();
    

    public void Show(int id,UnityAction<int> _callback)
    {
        this.id = id;
        gameObject.SetActive(true);
        callback=_callback;
        SheetManager.ActivityRow config= SheetManager.Activity.FindByID(id);
        // A price of 0 is shown as 0.1, so the label reads 0.1元; a price of 6 reads 6元.
        lab_price.text = string.Format("{0}元", config.Price==0?0.1f:config.Price);
        Init();
        InitUI(config);
    }

    private void Init()
    {
        if (isInit)
            return;
        btn_reword.onClick.Add(new EventDelegate(ClickReword));
        // isInit ensures the map is filled once, since adding a duplicate key would throw.
        points.Add(3, o_point3);
        points.Add(4, o_point4);
        points.Add(5, o_point5);
        points.Add(6, o_point6);

        isInit = true;
    }

    private void ClickReword()
    {
        if (callback != null)
            callback(this.id);
    }

    private void InitUI(SheetManager.ActivityRow config)
    {
        // IDs outside 3 to 6 leave every point hidden and start no coroutine.
        foreach (var point in points)
        {
            if (point.Key == this.id)
            {
                point.Value.SetActive(true);
                // Each Show with a matching ID starts another coroutine.
                StartCoroutine(InitPoint(this.id));
            }
            else
            {
                point.Value.SetActive(false);
            }
        }
    }

    IEnumerator InitPoint(int id)
    {
        while (true)
        {
            // Point 5's child is polled whatever the ID; the check repeats at the end of each
            // frame until that child has more than one child.
            if (o_point5.transform.FindChild("ResourceUtilityPrefab").childCount > 1)
            {
                int point = id;
                switch (point)
                {
                    case 5:
                        // Only ID 5 shows wings; any other ID ends the loop without doing
                        // anything.
                        o_point5.transform.FindChild("ResourceUtilityPrefab").GetComponentInChildren<AvatarWings>().ShowWings(1, true);
                        break;
                }
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

}
