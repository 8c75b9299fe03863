/*
 * Moves m_moveTarget through the m_targets points in order at m_speed units per second, looping
 * from the last point back to the first; Update advances the index once the mover is within 0.01
 * units of the next point.
 */
using UnityEngine;

/// <summary>
/// 无尽滚动运动-固定通过一系列的目标点。
/// 目标点列表中，第一和最后一个点应该重合，用于做平滑的过渡。
/// 非通用，仅供参考
/// </summary>
public class UI_LoopMovement : MonoBehaviour {
    // move target
    public Transform m_moveTarget;

    // target
    public Transform[] m_targets;

    public bool m_onStartPlay = true;

    // speed
    public float m_speed = 5f;

    private int targetIndex;

    private bool isPlay;

    public UnityEngine.Events.UnityAction onOnFinished;

	void Start () 
    {
        if (m_onStartPlay)
        {
            Play();
        }
	}

    public void Play()
    {
        isPlay = true;
    }

    public void Stop()
    {
        isPlay = false;
        targetIndex = 0;
    }

	void Update () 
    {
		if (isPlay)
        {
            int length = m_targets.Length;

            if (length < 2)
            {
                return;
            }

            int nextIndex = (targetIndex + 1) % length;

            if (Vector3.Distance(m_targets[nextIndex].position, m_moveTarget.position) <= 0.01f)
            {
                // onOnFinished fires on reaching the last point; if that point coincides with the
                // first, the wrap to index 0 then completes on the next frame without movement.
                if (nextIndex == length - 1 && onOnFinished != null)
                {
                    onOnFinished();
                }

                targetIndex = nextIndex;
            }
            else
            {
                m_moveTarget.position = Vector3.MoveTowards(m_moveTarget.position, m_targets[nextIndex].position, m_speed * Time.deltaTime);
            }
        }
	}
}
