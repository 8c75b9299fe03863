/*
 * Spawns a fresh copy of pre_effect under this object each time the tween's ping-pong direction
 * turns to -1, so the effect restarts once per cycle. Enabling the object runs Show, which
 * subscribes to the tween's direction event, and disabling runs Hide, which unsubscribes and
 * destroys the current copy.
 */
using UnityEngine;

public class GuideHanderEffect : MonoBehaviour
{
    public GameObject pre_effect;
    public TweenPosition tweenPosition;
    GameObject effectChild = null;
    bool isShow = false;

    public void Show()
    {
        tweenPosition.PingPongDirectionChangedEvent += OnPingPongDirectionChanged;
        isShow = true;
    }

    public void OnPingPongDirectionChanged(int direction)
    {
        if (isShow)
        {
            if (direction == -1)
            {
                // The previous copy is destroyed before the new one is made, so copies do not pile
                // up across cycles.
                if (effectChild != null)
                {
                    GameObject.Destroy(effectChild);
                }
                effectChild = GameObject.Instantiate(pre_effect) as GameObject;
                effectChild.transform.parent = gameObject.transform;
                effectChild.transform.localPosition = Vector3.zero;
            }
        }
    }

    public void Hide()
    {
        isShow = false;
        if (effectChild != null)
        {
            GameObject.Destroy(effectChild);
        }
        tweenPosition.PingPongDirectionChangedEvent -= OnPingPongDirectionChanged;
    }
    void OnEnable()
    {
        Show();
    }

    void OnDisable()
    {
        Hide();
    }
}
