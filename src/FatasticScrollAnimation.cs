/*
 * Runs a one-digit rolling counter built from three stacked sprites that are recycled as the
 * content scrolls down. SetValue maps an absolute value to an offset. Each whole item height
 * crossed lifts the lowest sprite to the top, rotates the array so index 0 is the top again, and
 * gives that sprite the next digit. After Stop, the matching digit entering the middle ends the
 * roll, fires the callback and snaps the content to a whole item.
 */
using UnityEngine;
using UnityEngine.Events;

public class FatasticScrollAnimation : MonoBehaviour
{
    private GameObject content;
    private GameObject root;
    private Vector3 offset;
    private int currentIndex;
    private GameObject[] numbers;
    private Vector3[] positions;
    private bool isStopping;
    private int stopNumber;
    private bool isStopped;
    private int stopResult;
    private UnityAction<int> onStop;
    public float Speed = 10f;
    private float itemHeight = 125f;
    public float duration = 5f;
    private int direction = -1;

    void Awake()
    {
        root = gameObject;
        // The digit template is the first child of the content; it becomes the middle sprite, and
        // two clones fill the top and bottom slots.
        content = root.transform.GetChild(0).gameObject;
        numbers = new GameObject[3];
        GameObject template = content.transform.GetChild(0).gameObject;
        for (int i = 0; i < 3; i++)
        {
            if (i != 1)
                numbers[i] = SelectLevelManager.CloneByBrother(template);
            else
                numbers[i] = template;
        }
        positions = new Vector3[numbers.Length];
        SetInitPosition();
    }

    private void SetInitPosition()
    {
        currentIndex = 0;
        for (int i = 0; i < 3; i++)
        {
            if (i != 1)
            {
                // With itemHeight 125, the top slot sits at y 125 and the bottom slot at -125;
                // both start on digit 1, and the middle starts on 0.
                numbers[i].transform.localPosition = new Vector3(0f, (1 - i) * itemHeight, 0f);
                SetImage(numbers[i], 1);
            }
            else
            {
                numbers[i].transform.localPosition = Vector3.zero;
                SetImage(numbers[i], 0);
            }
        }
        for (int i = 0; i < numbers.Length; i++)
        {
            // positions mirrors the sprites' positions in array order and is what RefreshLocation
            // shifts.
            positions[i] = numbers[i].transform.localPosition;
        }
        isStopping = false;
        stopNumber = 0;
        isStopped = false;
        stopResult = 0;
        offset = Vector3.zero;
        content.transform.localPosition = Vector3.zero;
    }

    public void SetValue(float value)
    {
        if (isStopped)
            return;
        // The value is absolute, not accumulated; for example, SetValue(13) with Speed 10 puts the
        // offset at 130.
        RefreshPosition(value * Speed);
    }

    public void Stop(int number, int result, UnityAction<int> callback)
    {
        // A second Stop while one is pending is ignored, so the first number, result and callback
        // are kept.
        if (isStopping)
            return;
        onStop = callback;
        stopResult = result;
        isStopping = true;
        stopNumber = number;
    }

    public void Reset()
    {
        isStopping = false;
        isStopped = false;
        SetInitPosition();
    }

    private void SetImage(GameObject obj, int index)
    {
        int number = index % 10;
        // The digit entering the middle is one less than the digit being assigned, since (2 + 9) %
        // 10 = 1, so the stop number is compared against that middle digit.
        CheckStop((number + 9) % 10);
        obj.GetComponent<UISprite>().spriteName = GetNumberName(number);
    }

    /// <summary>
    /// SetImage passes index % 10, so non-negative indices hit the ten cases; any other number
    /// gives an empty name.
    /// </summary>
    private string GetNumberName(int number)
    {
        string name = string.Empty;
        switch (number)
        {
            case 0:
                name = "NumberZero";
                break;
            case 1:
                name = "NumberOne";
                break;
            case 2:
                name = "NumberTwo";
                break;
            case 3:
                name = "NumberThree";
                break;
            case 4:
                name = "NumberFour";
                break;
            case 5:
                name = "NumberFive";
                break;
            case 6:
                name = "NumberSix";
                break;
            case 7:
                name = "NumberSeven";
                break;
            case 8:
                name = "NumberEight";
                break;
            case 9:
                name = "NumberNine";
                break;
        }
        return name;
    }

    private void RefreshPosition(float value)
    {
        if (!gameObject.activeSelf)
            return;
        offset.y = value;
        // The offset is counted in whole items; for example, 130 / 125 gives index 1.
        int index = (int)(offset.y / itemHeight);
        if (currentIndex != index)
        {
            int steps = index - currentIndex;
            for (int i = 0; i < steps; i++)
            {
                RefreshLocation(index > currentIndex);
                currentIndex++;
            }
            currentIndex = index;
        }
        if (isStopped)
            offset.y = index * itemHeight;
        // A direction of -1 moves the content down by the offset.
        content.transform.localPosition = offset * (float)direction;
    }

    private void CheckStop(int number)
    {
        if (isStopping && number == stopNumber)
        {
            // From here on SetValue ignores new values until Reset.
            isStopped = true;
            if (onStop != null)
                onStop(stopResult);
        }
    }

    private void RefreshLocation(bool isUp)
    {
        if (!isUp)
        {
            positions[2].y -= itemHeight;
            numbers[0].transform.localPosition = positions[2];
        }
        else
        {
            // The bottom sprite is placed one item above the current top, ready to scroll into
            // view.
            positions[0].y += itemHeight;
            numbers[2].transform.localPosition = positions[0];
        }
        RulerLocation(isUp);
    }

    private void RulerLocation(bool isUp)
    {
        // The lifted sprite becomes index 0, and the other two shift down one slot.
        GameObject[] sorted = new GameObject[3];
        sorted[0] = numbers[2];
        sorted[1] = numbers[0];
        sorted[2] = numbers[1];
        // currentIndex is not yet incremented here, so the first step gives the new top sprite
        // digit 2 while 1 reaches the middle.
        if (!isUp)
            SetImage(sorted[2], currentIndex + 2);
        else
            SetImage(sorted[0], currentIndex + 2);
        numbers = sorted;
        for (int i = 0; i < numbers.Length; i++)
        {
            positions[i] = numbers[i].transform.localPosition;
        }
    }
}
