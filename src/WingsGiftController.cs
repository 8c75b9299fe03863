/*
 * Turns a carousel of wing models and lights only the one in front. Start collects each child's
 * skinned mesh renderers, keeps only those using the Custom/weilaizhizhan shader and saves their
 * _Falloff and _KA values. Init then lights child 0 and dims the others to 0 and 0.1. RotateOver
 * advances the index through 0 to 4 and steps the tween back 72 degrees. After 3.5 seconds, Change
 * dims the previous child and restores the current one. Reset returns to index 0 and the starting
 * angles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Saved shader values for one renderer, used to restore a wing after it was dimmed.
/// </summary>
public struct AvatarShaderData
{
    public float falloff;
    public float KA;

    public AvatarShaderData(float falloff, float KA)
    {
        this.falloff = falloff;
        this.KA = KA;
    }
}

public class WingsGiftController : MonoBehaviour 
{
    private TweenRotation _tweenRotation;

    private int _currentIndex = 0;

    /// <summary>
    /// Indexed by child, then renderer, in step with wings; null slots hold a 0,0 placeholder that
    /// is never applied.
    /// </summary>
    List<List<AvatarShaderData>> avatarDataList = new List<List<AvatarShaderData>>();
    List<SkinnedMeshRenderer[]> wings = new List<SkinnedMeshRenderer[]>();

	void Awake () 
    {
        _tweenRotation = gameObject.GetComponent<TweenRotation>();
        
	}

    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            SkinnedMeshRenderer[] wingList = transform.GetChild(i).GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int j = 0; j < wingList.Length; j++)
            {
                if (wingList[j].material.shader.name != "Custom/weilaizhizhan")
                {
                    // Nulled rather than removed so renderer indices stay aligned with
                    // avatarDataList.
                    wingList[j] = null;
                }
            }
            

            wings.Add(wingList);

            List<AvatarShaderData> avatarData = new List<AvatarShaderData>();
            for (int j = 0; j < wingList.Length; j++)
            {
                AvatarShaderData data = new AvatarShaderData(0f, 0f);

                if (wingList[j] != null)
                {
                    // Renderer.material gives the renderer its own material instance, so later
                    // SetFloat calls touch only this wing.
                    data = new AvatarShaderData(wingList[j].material.GetFloat("_Falloff"), wingList[j].material.GetFloat("_KA"));
                }

                avatarData.Add(data);
            }

            avatarDataList.Add(avatarData);
        }

        Init();
    }

    void Update()
    {

    }

    private void Init()
    {
        // Needs at least one child, since wings[0] throws on an empty list.
        SkinnedMeshRenderer[] currentWings = wings[0];
        for (int j = 0; j < currentWings.Length; j++)
        {
            if (currentWings[j] != null)
            {
                currentWings[j].material.SetFloat("_Falloff", avatarDataList[0][j].falloff);
                currentWings[j].material.SetFloat("_KA", avatarDataList[0][j].KA);
            }
        }

        for (int i = 1; i < wings.Count; i++)
        {
            for (int j = 0; j < wings[i].Length; j++)
            {
                if (wings[i][j] != null)
                {
                    wings[i][j].material.SetFloat("_Falloff", 0f);
                    wings[i][j].material.SetFloat("_KA", 0.1f);
                }
            }
        }
    }

    private void Change()
    {
        // With _currentIndex 0 the previous wing is 4; with 3 it is 2.
        int preIndex = _currentIndex == 0 ? 4 : _currentIndex - 1;
        SkinnedMeshRenderer[] preWings = wings[preIndex];
        for (int j = 0; j < preWings.Length; j++)
        {
            if (preWings[j] != null)
            {
                preWings[j].material.SetFloat("_Falloff", 0f);
                preWings[j].material.SetFloat("_KA", 0.1f);
            }
        }

        // The previous index wraps below 0 to 4, so exactly five wings are expected.
        int index = _currentIndex;
        SkinnedMeshRenderer[] currentWings = wings[index];
        for (int j = 0; j < currentWings.Length; j++)
        {
            if (currentWings[j] != null)
            {
                currentWings[j].material.SetFloat("_Falloff", avatarDataList[index][j].falloff);
                currentWings[j].material.SetFloat("_KA", avatarDataList[index][j].KA);
            }
        }
    }

    void OnDragStart()
    {

    }

    void OnDragEnd()
    {

    }

    public void RotateOver()
    {
        _currentIndex++;
        if (_currentIndex > 4)
        {
            _currentIndex = 0;
        }

        // from.y steps 360, 288, 216, 144, 72 and, on reaching 0, is set back to 360. to.y steps
        // 288 down to 0, and the next step, -72, wraps to 288. Each turn therefore spans 72
        // degrees, and five turns make a full circle.
        _tweenRotation.from.y -= 72;
        if (_tweenRotation.from.y == 0)
        {
            _tweenRotation.from.y = 360;
        }

        _tweenRotation.to.y -= 72;
        if (_tweenRotation.to.y < 0)
        {
            _tweenRotation.to.y = 288;
        }

        _tweenRotation.ResetToBeginning();
        // Change reads _currentIndex, already advanced above, so after the 3.5 s delay it dims the
        // previous wing and lights the new one.
        ExeLightShadow();
    }

    public void ExeLightShadow()
    {
        StartCoroutine(LightShadow());
    }

    IEnumerator LightShadow()
    {
        // Each RotateOver during the wait starts its own coroutine, and each Change reads
        // _currentIndex when it runs.
        yield return new WaitForSeconds(3.5f);

        Change();
    }

    public void Reset()
    {
        transform.localRotation = new Quaternion(0, 0, 0, 0);

        _tweenRotation.from.y = 360;
        _tweenRotation.to.y = 288;

        _tweenRotation.ResetToBeginning();

        // The index is reset before Init, which always lights child 0.
        _currentIndex = 0;

        Init();
    }
}
