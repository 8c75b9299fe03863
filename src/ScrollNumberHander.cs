/*
 * Drives a row of digit reels that spin until told to stop on a number. ShowScroll starts the spin
 * after 0.1 s. StopScroll stops the reels one at a time from the last to the first, each on its
 * digit of the target number. When reel 0 stops, the spin sound ends and the end callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollNumberHander : MonoBehaviour
{
    public FatasticScrollAnimation[] scrollAnimations;

    float[] values;
    float runTime;
    float runSpeed = 120f;
    float rateDiv = 0.3f;

    UnityEngine.Events.UnityAction callBackEnd;

    int endNumber;
    bool isRun;

    public void ShowScroll(UnityEngine.Events.UnityAction endCallBack)
    {
        callBackEnd = endCallBack;
        values = new float[5];
        AudioManager.Play(400);
        StartCoroutine(WaitingPlay());
    }

    IEnumerator WaitingPlay()
    {
        yield return new WaitForSeconds(0.1f);
        runTime = Time.time;
        isRun = true;
    }

    public void StopScroll(int endNumber)
    {
        this.endNumber = endNumber;
        EndScroll(scrollAnimations.Length - 1);
    }

    void EndScroll(int index)
    {
        // The last reel gets the units digit and reel 0 the highest digit.
        scrollAnimations[index].Stop(GetIndexVale(endNumber, scrollAnimations.Length - index - 1), index, EndCallBack);
    }

    void EndCallBack(int index)
    {
        if (index == 0)
        {
            isRun = false;
            values = new float[5];
            AudioManager.StopMusic(400);
            callBackEnd();
        }
        else
        {
            // Each reel's stop callback stops the next lower reel, so the reels settle one after
            // another.
            EndScroll(index - 1);
        }
        AudioManager.Play(405);
    }

    int GetIndexVale(int value, int index)
    {
        // Extracts the digit at position index, e.g. 347 with index 1 gives 47 / 10, so 4.
        return (int)((value % Mathf.Pow(10, index + 1)) / Mathf.Pow(10, index));
    }

    void LateUpdate()
    {
        if (isRun)
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Reels start one after another, rateDiv seconds apart, beginning with the last;
                // with 5 values reel 0 starts 1.2 s after the last. Each then advances 120 units
                // per second.
                if (Time.time > runTime + rateDiv * i)
                {
                    values[values.Length - 1 - i] += Time.deltaTime * runSpeed;
                }
            }

            for (int i = 0; i < scrollAnimations.Length; i++)
            {
                // Reads one value per reel, so there must be no more than 5 reels.
                scrollAnimations[i].SetValue(values[i]);
            }
        }
    }

    public void Reset()
    {
        isRun = false;
        values = new float[5];
        foreach (FatasticScrollAnimation fscrollAnim in scrollAnimations)
        {
            fscrollAnim.Reset();
        }
    }
}
