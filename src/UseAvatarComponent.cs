/*
 * Represents one team slot on the level detail panel. An avatar ID of 0 or less is an empty slot
 * that shows the add button, while IDs 1 to 5 show a round head sprite and a frame. isUsed and
 * avatarID are read directly by UI_LevelDetailPanel to fill, shift and save the team. The add
 * button hands control to the panel's UseRandomAvatar.
 */
using UnityEngine;

public class UseAvatarComponent : MonoBehaviour
{
    private const string FIST_AVATAR_HEAD_SPRITE_NAME = "CircleHead1";
    private const string SECOND_AVATAR_HEAD_SPRITE_NAME = "CircleHead2";
    private const string THIRD_AVATAR_HEAD_SPRITE_NAME = "CircleHead3";
    private const string FOURTH_AVATAR_HEAD_SPRITE_NAME = "CircleHead4";
    private const string FIFTH_AVATAR_HEAD_SPRITE_NAME = "CircleHead5";

    public UI_LevelDetailPanel panel;

    public UIButton addBtn;
    public UISprite headSprite;
    public UISprite frameSprite;

    /// <summary>
    /// Kept in step with avatarID by SetIcon: true exactly when avatarID is positive.
    /// </summary>
    public bool isUsed;
    public int avatarID;

    void Awake()
    {
        // Resetting before the click handler is wired makes every slot start empty until the panel
        // fills it.
        Reset();
        EventDelegate.Add(addBtn.onClick, OnAddClick);
    }

    void OnAddClick()
    {
        panel.UseRandomAvatar();
    }

    public void SetIcon(int id)
    {
        avatarID = id;
        // Add button and frame are mutually exclusive: an ID of 0 or less shows only the add
        // button, and a positive ID shows only the frame.
        addBtn.gameObject.SetActive(avatarID <= 0);
        frameSprite.gameObject.SetActive(avatarID > 0);
        isUsed = (avatarID > 0);
        string headName = null;
        switch (avatarID)
        {
            case 1:
                headName = FIST_AVATAR_HEAD_SPRITE_NAME;
                break;
            case 2:
                headName = SECOND_AVATAR_HEAD_SPRITE_NAME;
                break;
            case 3:
                headName = THIRD_AVATAR_HEAD_SPRITE_NAME;
                break;
            case 4:
                headName = FOURTH_AVATAR_HEAD_SPRITE_NAME;
                break;
            case 5:
                headName = FIFTH_AVATAR_HEAD_SPRITE_NAME;
                break;
        }
        // A positive ID outside 1 to 5 leaves the previous head sprite in place, while the slot
        // still counts as used.
        if(headName != null)
        {
            headSprite.spriteName = headName;
        }
    }

    public void Reset()
    {
        // -1 is just any non-positive ID, so the slot becomes empty with isUsed false.
        SetIcon(-1);
    }
}
