/*
 * Animates one reward coin in three phases and then reports its value. Born moves the coin out
 * from its start point, to a random square point in normal mode or a random ring point in circle
 * mode, where it also scales up. Circle mode then bobs the coin vertically for shakeDuration
 * before the fly phase. Normal mode waits flyDely. The fly phase moves the coin to the target;
 * circle mode also scales it back to 100. When the fly tween finishes, AnimationEnd passes the
 * carried value to the callback and destroys the coin. Each phase adds a new TweenPosition
 * component.
 */
using UnityEngine;
using System.Collections;
using System;

public class RewordEffectItem : MonoBehaviour
{
    public int bornWide = 200;
    public float bornDuration = 0.5f;
    public float flyDuration = 2;
    public float flyDely = 0.3f;

    public float sizeMax = 3f;
    public float sizeMin = 1f;
    public int raduisMax = 350;
    public int raduisMin = 100;

    public float rotationMax = 1f;
    public float rotationMin = 3f;

    public float shakeRate = 0.3f;
    public float shakeDisMax = 50;
    public float shakeDisMin = 30;
    public float shakeDuration = 1f;

    public AnimationCurve bornCurve;
    public AnimationCurve flyCurve;

    Vector3 endPos;
    Vector3 chachePos;
    int corldValue;
    TweenPosition shakePos;
    UnityEngine.Events.UnityAction<int> eventEnd;
    AnimationModel aModel;

    public void FlayTo(int corldValue, Vector3 targetPos, UnityEngine.Events.UnityAction<int> endCallback, AnimationModel model)
    {
        endPos = targetPos;
        eventEnd = endCallback;
        this.corldValue = corldValue;
        aModel = model;
        if (model == AnimationModel.Cicle)
        {
            // Circle coins start on a random ring point instead of their cloned position.
            transform.gameObject.transform.localPosition = GetRandomCiclePosition(raduisMax, raduisMin);
        }
        AddRandomRotation();
        AnimationBorn();
    }

    void AnimationBorn()
    {
        TweenPosition tp = transform.gameObject.AddComponent<TweenPosition>();
        if (aModel == AnimationModel.Nomal)
        {
            tp.from = Vector3.zero;
            tp.to = new Vector3(UnityEngine.Random.Range(-bornWide, bornWide), UnityEngine.Random.Range(-bornWide, bornWide), 0);
            tp.animationCurve = bornCurve;
        }
        else
        {
            tp.from = Vector3.zero;
            tp.to = GetRandomCiclePosition(raduisMax, raduisMin);
            AddSizeAnimation(true);
        }
        tp.duration = bornDuration;
        // The tween calls the finish method by its name on eventReceiver, so renaming
        // AnimationBornEnd or AnimationEnd breaks the chain.
        tp.callWhenFinished = "AnimationBornEnd";
        tp.eventReceiver = transform.gameObject;
        tp.style = UITweener.Style.Once;
        tp.PlayForward();
    }

    void AnimationBornDown()
    {
        shakePos = transform.gameObject.AddComponent<TweenPosition>();
        shakePos.from = transform.gameObject.transform.localPosition;
        // Bobs by 30 to 50 units up or down, ping-ponging with a period of shakeRate.
        float value = UnityEngine.Random.Range(shakeDisMin, shakeDisMax) * GetRandomZF1();
        shakePos.to = new Vector3(transform.gameObject.transform.localPosition.x, transform.gameObject.transform.localPosition.y - value, 0);
        shakePos.duration = shakeRate;
        shakePos.style = UITweener.Style.PingPong;
        shakePos.PlayForward();
    }

    void AnimationFly()
    {
        TweenPosition tp = transform.gameObject.AddComponent<TweenPosition>();
        // Snaps to the position cached when the previous phase ended, so any offset left by the
        // bob is dropped.
        transform.localPosition = chachePos;
        tp.from = chachePos;
        tp.to = endPos;
        // The fly time is redrawn between 1 and 2.5 s and stored, so the scale tween added below
        // lasts the same time.
        flyDuration = UnityEngine.Random.Range(1, 2.5f);
        tp.duration = flyDuration;
        tp.callWhenFinished = "AnimationEnd";
        tp.eventReceiver = transform.gameObject;
        tp.style = UITweener.Style.Once;
        tp.animationCurve = flyCurve;
        tp.PlayForward();

        if (aModel == AnimationModel.Cicle)
        {
            AddSizeAnimation(false);
        }
    }

    void AddRandomRotation()
    {
        TweenRotation rotation = transform.gameObject.GetComponent<TweenRotation>();
        // Needs a TweenRotation already on the coin; only its duration is randomized here.
        rotation.duration = UnityEngine.Random.Range(rotationMin, rotationMax);
    }

    void AddSizeAnimation(bool isBorn)
    {
        TweenScale tp = transform.gameObject.AddComponent<TweenScale>();
        if (isBorn)
        {
            tp.from = Vector3.one * 100;
            // Scale grows from 100 to 100 times a random factor between sizeMin and sizeMax.
            tp.to = Vector3.one * 100 * UnityEngine.Random.Range(sizeMin, sizeMax);
            tp.duration = bornDuration;
        }
        else
        {
            tp.from = transform.localScale;
            tp.to = Vector3.one * 100;
            tp.duration = flyDuration;
        }
        tp.style = UITweener.Style.Once;
        tp.PlayForward();
    }

    void AnimationBornEnd()
    {
        chachePos = transform.localPosition;
        if (aModel == AnimationModel.Nomal)
        {
            StartCoroutine(WaittingFly());
        }
        else
        {
            StartCoroutine(WaittingShake());
        }
    }

    void AnimationBornDownEnd()
    {
        chachePos = transform.localPosition;
        StartCoroutine(WaittingFly());
    }

    IEnumerator WaittingShake()
    {
        AnimationBornDown();
        yield return new WaitForSeconds(shakeDuration);
        // The bob tween is disabled before flying, so it cannot fight the fly tween over the
        // position.
        shakePos.enabled = false;
        AnimationBornDownEnd();
    }

    IEnumerator WaittingFly()
    {
        yield return new WaitForSeconds(flyDely);
        AnimationFly();
    }

    void AnimationEnd()
    {
        if (eventEnd != null)
        {
            eventEnd(corldValue);
        }
        GameObject.Destroy(this.gameObject);
    }

    #region Function
    Vector3 GetRandomCiclePosition(int maxDis, int minDis)
    {
        int r = UnityEngine.Random.Range(minDis, maxDis);
        float disX = UnityEngine.Random.Range(0f, r);
        float disY = Mathf.Sqrt(r * r - disX * disX);
        return new Vector3((float)(disX * GetRandomZF1()), (float)(disY * GetRandomZF1()), 0);
    }

    int GetRandomZF1()
    {
        // Returns -1 for 51 to 99 and 1 for 0 to 50.
        return UnityEngine.Random.Range(0, 100) > 50 ? -1 : 1;
    }

    #endregion
    public enum AnimationModel
    {
        Nomal,
        Cicle
    }
}
