/*
 * Lays out a row of arrow sprites along the line between two transforms and colours each one lit
 * or dim. Init records the two endpoints and the direction between them. InitArrow then reuses
 * this object's children, trimming them or cloning more to reach the count GetNeedItemCount
 * derives from the distance, and RulerArrow spaces them evenly along the line. Arrows light either
 * all at once or through a coroutine that lights one per interval and then raises eventShowDone.
 * Disabling the object stops that coroutine.
 */
using VeldaRel.ArmourWarrior;
using System.Collections.Generic;
using UnityEngine;

public class ArrowHandler : MonoBehaviour
{
    /// <summary>
    /// Sets how many arrows fit on the line; the actual gap between arrows is lineLength /
    /// (needCount + 1).
    /// </summary>
    const float ARROW_SPACING = 13f;
    /// <summary>
    /// Added to every arrow's distance from the first point, so the whole row shifts toward the
    /// last point.
    /// </summary>
    const float START_OFFSET = 40f;
    const float START_DELAY = 0.5f;

    List<GameObject> arrows;
    Transform lastPoint;
    Transform firstPoint;

    float angle;
    float lineLength;
    /// <summary>
    /// Pause between lighting one arrow and the next in IShowLight.
    /// </summary>
    float showInterval = 0.08f;

    int needCount;

    public UnityEngine.Events.UnityAction eventShowDone;

    public void Init(Transform first, Transform last, bool needLight, bool showAtOnce)
    {
        // CreatArrows must finish first because both lighting paths walk the arrows list it
        // builds.
        CreatArrows(first, last);
        if (needLight)
            ShowLight(showAtOnce);
        else
            ShowDark();
    }

    private void CreatArrows(Transform first, Transform last)
    {
        lastPoint = last;
        firstPoint = first;
        // Direction of the line from first to last point; Atan2 keeps the quadrant, so arrows are
        // placed toward the last point on either side.
        angle = Mathf.Atan2(last.localPosition.y - firstPoint.localPosition.y, last.localPosition.x - firstPoint.localPosition.x);
        InitArrow();
    }

    public void ShowLight(bool showAtOnce)
    {
        if (showAtOnce)
        {
            for (int i = 0; i < arrows.Count; i++)
            {
                ChangeItemState(arrows[i], true);
            }
        }
        else
            StartCoroutine(IShowLight());
    }

    public void ShowDark()
    {
        for (int i = 0; i < arrows.Count; i++)
        {
            ChangeItemState(arrows[i], false);
        }
    }

    /// <summary>
    /// Waits START_DELAY, then lights arrows in list order with showInterval between them.
    /// eventShowDone fires only at the end of this path, never from the at-once path or from
    /// ShowDark.
    /// </summary>
    private System.Collections.IEnumerator IShowLight()
    {
        yield return new WaitForSeconds(START_DELAY);

        for (int i = 0; i < arrows.Count; i++)
        {
            ChangeItemState(arrows[i], true);
            yield return new WaitForSeconds(showInterval);
        }

        if (eventShowDone != null)
            eventShowDone.Invoke();
    }

    private void OnDisable()
    {
        // Stopping here leaves later arrows dim after an interrupted reveal, and eventShowDone is
        // not raised.
        StopAllCoroutines();
    }

    private void InitArrow()
    {
        arrows = new List<GameObject>();
        // Every child is reactivated and collected, so children hidden by an earlier Init are
        // reused before any clone is made.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
            arrows.Add((transform.GetChild(i).gameObject));
        }
        needCount = GetNeedItemCount();
        int distance = arrows.Count - needCount;
        // Surplus arrows are hidden and dropped from the front of the list. A short list gets
        // clones of the first arrow, so at least one child must exist.
        if (distance > 0)
        {
            for (int i = 0; i < distance; i++)
            {
                if (arrows.Count > 0)
                {
                    arrows[0].SetActive(false);
                    arrows.RemoveAt(0);
                }
            }
        }
        else if (distance < 0)
        {
            for (int i = 0; i < -distance; i++)
            {
                arrows.Add(CloneBuyBrother(arrows[0]));
            }
        }
        RulerArrow();
    }

    private void RulerArrow()
    {
        // Example: points 300 apart give lineLength 220 and needCount 15, so each segment is 220 /
        // 16 = 13.75. Arrow i then sits 13.75 * (i + 1) + 40 from the first point, and the last
        // arrow lands at 246.25.
        float lenLineSegment = lineLength / (needCount + 1);
        float _z = angle * Mathf.Rad2Deg;
        for (int i = 0; i < arrows.Count; i++)
        {
            float len = lenLineSegment * (i + 1) + START_OFFSET;
            Vector3 pos = GetNextPosition(firstPoint.localPosition, len);
            arrows[i].transform.localPosition = pos;
            arrows[i].transform.localEulerAngles = new Vector3(0, 0, _z);
        }
        // Negating the parent's local position cancels its offset. Arrow positions built from the
        // endpoints' local positions then land in the grandparent's space, as long as the parent
        // has no scale or rotation.
        transform.localPosition = transform.parent.localPosition * -1;//因為略過了第一個 所以要修正位置
    }

    private int GetNeedItemCount()
    {
        int _count = 0;
        // Sets the lineLength field that RulerArrow later divides, so this must run before
        // RulerArrow. A distance of 300 gives lineLength 220 and a count of (int)(220 / 13) - 1 =
        // 15; a short line can give zero or a negative count.
        lineLength = Vector3.Distance(firstPoint.localPosition, lastPoint.localPosition) - 80f;
        _count = (int)(lineLength / ARROW_SPACING) - 1;
        return _count;
    }

    private Vector3 GetNextPosition(Vector3 currPos, float currLen)
    {
        float posX = currPos.x + Mathf.Cos(angle) * currLen;
        float posY = currPos.y + Mathf.Sin(angle) * currLen;
        Vector3 resultPos = new Vector3(posX, posY, 0);
        return resultPos;
    }

    private GameObject CloneBuyBrother(GameObject go)
    {
        // Only parent, scale and rotation are copied; RulerArrow assigns the position afterwards.
        GameObject goo = Instantiate(go) as GameObject;
        goo.transform.parent = go.transform.parent;
        goo.transform.localScale = go.transform.localScale;
        goo.transform.localEulerAngles = go.transform.localEulerAngles;
        return goo;
    }

    private void ChangeItemState(GameObject item, bool isLight)
    {
        // Each arrow must have a first child with a UISprite, and only that sprite's colour
        // changes.
        Color32 iconColor = isLight ? new Color32(0, 255, 246, 255) : new Color32(255, 255, 255, 100);
        UISprite icon = item.transform.GetChild(0).GetComponent<UISprite>();
        icon.color = iconColor;
    }
}
