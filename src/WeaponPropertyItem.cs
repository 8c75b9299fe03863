/*
 * Shows an integer on a label, either set at once or moved toward over half a second, with Update
 * advancing it each frame.
 */
using UnityEngine;

public class WeaponPropertyItem : MonoBehaviour {

	public UILabel infoText;
    private bool isNeedSlow = false;
    private int needValue;
    private float sNum;
    private float sTime;
    private int oldNum;
    private float _slowTime = 0.5f;
     public void SetValue(int value,bool isInit = true)
    {
        if (infoText == null)
        {
            infoText = this.gameObject.transform.FindChild("Number").GetComponent<UILabel>();
        }
        if (isInit)
        {
            infoText.text = value.ToString();
            return;
        }
        // The label's current text is the start value; text that does not parse gives 0.
        int.TryParse(infoText.text, out oldNum);
        sNum = oldNum;
        needValue = value;
        isNeedSlow = true;
        // The rate is in units per second: going from 10 to 60 gives 100, so the target is reached
        // in 0.5 s.
        sTime = (needValue - sNum) / _slowTime;
    }


    void Update()
    {
        if (isNeedSlow)
        {
            sNum += Time.deltaTime * sTime;
            if (sNum >= needValue)
            {
                sNum = needValue;
                isNeedSlow = false;
            }
            infoText.text = ((int)sNum).ToString();
        }
    }
}
