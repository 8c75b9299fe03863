/*
 * Moves this object along an arc between entries of battlePointList. Keys 1–3 pick fixed entries,
 * and SelectbattlePoint steps forward or back with wrap-around. Each move lasts one second and is
 * advanced from Update. The position reached at the end becomes the start of the next move.
 */
using UnityEngine;

public class MovebattleScenes : MonoBehaviour
{
    public GameObject[] battlePointList;
    private GameObject curMovePoint;
    private bool isMoveBegin;
    private float curMoveTime;
    private float curTime;
    private Vector3 curPosition;
    private int movepointIndex;
    public GameObject cloud;

    void Start()
    {
        // Start needs at least one entry, and the key handlers need three.
        curMovePoint = battlePointList[0];
        movepointIndex = 0;
        curPosition = transform.position;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1))
        {
            curMoveTime = 1;
            curTime = 0;
            isMoveBegin = true;
            curMovePoint = battlePointList[0];
        }
        else if (Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha2))
        {
            curMoveTime = 1;
            curTime = 0;
            isMoveBegin = true;
            curMovePoint = battlePointList[1];
        }
        else if (Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha3))
        {
            curMoveTime = 1;
            curTime = 0;
            isMoveBegin = true;
            curMovePoint = battlePointList[2];
        }

        if (isMoveBegin == true)
        {
            curTime += Time.deltaTime;
            MoveAbovebattlePoint();
        }
    }

    public void MoveAbovebattlePoint()
    {
        // The fraction of the one-second move is clamped at 1, and reaching 1 also ends the move.
        float perData = curTime / curMoveTime;
        if (perData >= 1)
        {
            perData = 1;
            isMoveBegin = false;
        }

        // The height rises by up to 50 units at the midpoint (perData 0.5 gives sin(π/2)=1) and
        // falls back to the start height, so the target's Y is not used. Z takes the target's
        // value from the first frame.
        float newPosDataY = curPosition.y + Mathf.Sin(perData * Mathf.PI) * 50;
        float newPosDataX = (curMovePoint.transform.position.x - curPosition.x) * perData + curPosition.x;
        transform.position = new Vector3(newPosDataX, newPosDataY, curMovePoint.transform.position.z);

        // Only a completed move updates the origin, so a move begun mid-way is still measured from
        // the last completed position.
        if (perData >= 1)
        {
            curPosition = transform.position;
        }
    }

    //成功点击副本按钮后移动到对应副本位置
    public void SelectbattlePoint(int index)
    {
        // Only the sign of index matters: zero or more steps forward, negative steps back,
        // wrapping at both ends. Key presses do not change movepointIndex.
        if (index >= 0)
        {
            curMoveTime = 1;
            curTime = 0;
            isMoveBegin = true;
            movepointIndex++;
            if (movepointIndex >= battlePointList.Length)
                movepointIndex = 0;
            curMovePoint = battlePointList[movepointIndex];
        }
        else
        {
            curMoveTime = 1;
            curTime = 0;
            isMoveBegin = true;
            movepointIndex--;
            if (movepointIndex < 0)
                movepointIndex = battlePointList.Length - 1;
            curMovePoint = battlePointList[movepointIndex];
        }
    }
}
