/*
 * Turns a gold amount into flying coin clones that each carry part of the amount to endTrans and
 * report it to the callback when they land. Amounts below 5000 spawn coins one per frame with the
 * normal animation. Larger amounts spawn 100 coins at once with the ring animation.
 */
using UnityEngine;
using System.Collections;
using VeldaRel.ArmourWarrior;

public class RewordEffectHander : MonoBehaviour
{
    public UnityEngine.GameObject pre_gold;
    public UnityEngine.Transform endTrans;

    float showTime;
    int runspeed;
    int golds;
    UnityEngine.Events.UnityAction<int> eventEnd;

    public void Show(int data, UnityEngine.Events.UnityAction<int> callback)
    {
        eventEnd = callback;
        golds = data;
        // Coin count is the amount divided by 50, kept between 1 and 100, e.g. 1200 gives 24 coins
        // of 50. Any amount under 100, including 0, gives a single coin carrying all of it.
        runspeed = golds / m_effctiveNum;
        runspeed = Mathf.Min(runspeed, m_maxCount);
        runspeed = Mathf.Max(runspeed, 1);

        if (golds >= 5000)
        {
            // From 5000 upward, 5000 divided by 50 already reaches the cap, so this is always 100
            // coins.
            runspeed = golds / 50;
            runspeed = Mathf.Min(runspeed, m_maxCount);
            CreatAll();
        }
        else
        {
            StartCoroutine(Creat(RewordEffectItem.AnimationModel.Nomal));
        }
    }

    void OnDisable()
    {
        // Stops any spawning still pending when the object is disabled; coins already flying are
        // not affected.
        StopAllCoroutines();
    }

    IEnumerator Creat(RewordEffectItem.AnimationModel model)
    {
        int item_num = golds / runspeed;
        // Every coin carries golds/runspeed and the last one also takes the remainder, so the sum
        // is exact, e.g. 149 over 2 coins gives 74 and 75.
        int item_num_max = golds - runspeed * item_num + item_num;
        for (int i = 0; i < runspeed; i++)
        {
            GameObject clone = SelectLevelManager.CloneByBrother(pre_gold);
            clone.SetActive(true);
            if (i == runspeed - 1)
            {
                item_num = item_num_max;
            }
            clone.GetComponent<RewordEffectItem>().FlayTo(item_num, endTrans.localPosition, eventEnd, RewordEffectItem.AnimationModel.Nomal);
            yield return new WaitForEndOfFrame();
        }
    }

    void CreatAll()
    {
        int item_num = golds / runspeed;
        int item_num_max = golds - runspeed * item_num + item_num;
        for (int i = 0; i < runspeed; i++)
        {
            GameObject clone = SelectLevelManager.CloneByBrother(pre_gold);
            clone.SetActive(true);
            if (i == runspeed - 1)
            {
                item_num = item_num_max;
            }
            clone.GetComponent<RewordEffectItem>().FlayTo(item_num, endTrans.localPosition, eventEnd, RewordEffectItem.AnimationModel.Cicle);
        }
    }

    const int m_maxCount = 100;
    const int m_effctiveNum = 50;
}
