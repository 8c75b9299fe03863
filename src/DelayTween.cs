using UnityEngine;

/// <summary>
/// Adds a pause to a looping tween: after DelayTime loops it restarts from the beginning, and the
/// effect replays on each reverse ping-pong turn.
/// </summary>
public class DelayTween : MonoBehaviour
{
    public UITweener Target;
    public float DelayTime = 0.0f;
    public GameObject Effect;

	void OnEnable ()
	{
	    if (Target)
	    {
	        Target.LoopTimeChangedEvent += OnLoopTimeChanged;
            Target.PingPongDirectionChangedEvent += OnPingPongDirectionChanged;
	        Target.ResetToBeginning();
	        // Sets the tweener's factor to 0 and samples the start pose at once, so the first
	        // frame matches the beginning.
	        Target.tweenFactor = 0.0f;
	        Target.Sample(Target.tweenFactor, false);
	    }
	}

    // Update is called once per frame
	void Update ()
	{
	
	}

    void OnDisable()
    {
        if (Target)
        {
            Target.LoopTimeChangedEvent -= OnLoopTimeChanged;
            Target.PingPongDirectionChangedEvent -= OnPingPongDirectionChanged;
        }
    }

    public void OnLoopTimeChanged(int index)
    {
        // The int loop count is compared with the float DelayTime, e.g. DelayTime 2.5 triggers on
        // loop 3.
        if (index >= DelayTime)
        {
            Target.ResetToBeginning();
            Target.m_ping = 0;
            
        }
    }

    public void OnPingPongDirectionChanged(int index)
    {
        if ((-1 == index) && Effect)
        {
            Effect.SetActive(false);
            // Turning the effect off then on restarts it even if it is still active.
            Effect.SetActive(true);
        }
    }
}
