/*
 * Drives a UISlider by setting a value at once or by animating it toward a target over frames, and
 * shows or hides the child "fore" depending on whether the value exceeds 0.02. SetProgress with
 * animation stores the target and a signed speed. Update then applies that speed until the bar
 * reaches or passes the target. SetProgress does nothing if no slider was found.
 */
using UnityEngine;

public class UI_ProgressAdd : MonoBehaviour {

    private float mtTargetValue = 0;
    private float mtTemp = 0;
    private bool  mbValueChange = false;
    private UISlider mProgress;
    private Transform forTm = null;
    private float mSpeed = 0;
    /// <summary>
    /// Speed is plus or minus 1/mDurTime per second, so a full 0-to-1 sweep takes mDurTime seconds;
    /// going from 0.2 to 0.8 takes about 0.6 s.
    /// </summary>
    private float mDurTime = 1;
    private bool  mbProgressSet = false;

	void Awake () {
        mProgress = gameObject.GetComponent<UISlider>();
	}
	
	void Start () {
        if (mProgress == null) {
            mProgress = gameObject.GetComponent<UISlider>();
        }
        // Start resets the bar to 0 unless a value was already set between Awake and Start.
        if (mbProgressSet == false) {
            mProgress.value = 0;
        }
        forTm = transform.FindChild("fore");
        if (forTm != null) {
            forTm.gameObject.SetActive(mProgress.value > 0.02f);
        }
	}
	
	void Update () {
        if (mbValueChange == true) {
            if (Mathf.Abs(mtTemp - mProgress.value) <= 0.01f) {
                mProgress.value = mtTemp;
                mbValueChange = false;
            } else {
                mProgress.value += mSpeed * Time.deltaTime;
                // Overshoot clamps stop a large frame step from passing the target. For example,
                // at speed 1 with a 0.05 s frame, going from 0.97 toward 0.99 would reach 1.02, so
                // the value is clamped back to 0.99.
                if (mSpeed < 0 && mProgress.value < mtTemp) {
                    mProgress.value = mtTemp;
                    mbValueChange = false;
                }
                if (mSpeed > 0 && mProgress.value > mtTemp) {
                    mProgress.value = mtTemp;
                    mbValueChange = false;
                }
            }
            if (mProgress.value <= 0.02f) {
                if (forTm != null) {
                    forTm.gameObject.SetActive(false);
                }
            } else {
                if (forTm != null) {
                    forTm.gameObject.SetActive(true);
                }
            }
        }
	}

    public void SetProgress(float iValue, bool bValueChange = false) {
        if (mProgress == null) {
            return;
        }
        mbProgressSet = true;
        if (bValueChange == false) {
            mProgress.value = iValue;
            if (mProgress.value <= 0.02f) {
                if (forTm != null) {
                    forTm.gameObject.SetActive(false);
                }
            } else {
                if (forTm != null) {
                    forTm.gameObject.SetActive(true);
                }
            }
            mbValueChange = false;
        } else {
            mtTemp = iValue;
            mtTemp = mtTemp > 1 ? 1 : mtTemp;
            // Direction is fixed at call time. An equal target gets the negative speed, but Update
            // snaps it at once because the gap is within 0.01.
            if (mtTemp > mProgress.value) {
                mSpeed = 1 / mDurTime;
            } else {
                mSpeed = -1 / mDurTime;
            }
            mbValueChange = true;
        }
    }
}
