// The battle's result screens as their prefabs hold them: the level-end offer with one
// model slot per hero (heroes, wings and weapons are shown by hero id), the win screen's move-in
// tween, three star slots and four reward icons, the fail screen's four stat sliders, the death
// dialog's revive count in its group, the story dialogue's widgets and its next-line tap.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Host
{
    public static class BattleResultPanels
    {
        const int Heroes = 5;

        [ModuleInitializer]
        internal static void Install()
        {
            Scenes.PanelLayouts["m_levelSuccessPanelPrefab"] = LevelSuccessPanel;
            Scenes.PanelLayouts["m_levelFailPanelPrefab"] = LevelFailPanel;
            Scenes.PanelLayouts["m_dramsSystemPanel"] = DramaSystemPanel;
            Scenes.PanelLayouts["m_deadDialogPanelPrefab"] = DeadDialogPanel;
        }

        /// <summary>The death dialog: the revive count sits in its group, shown or hidden with it.</summary>
        static GameObject DeadDialogPanel()
        {
            GameObject go = EngineLoop.Prefab("deadDialogPanel", typeof(UI_DeadDialogPanel));
            var panel = go.GetComponent<UI_DeadDialogPanel>();
            panel.m_vipReliveTime.transform.parent = panel.m_vipReliveTimeGo.transform;
            return go;
        }

        static GameObject LevelSuccessPanel()
        {
            GameObject go = EngineLoop.Prefab("LevelSuccessPanel", typeof(UI_LevelSuccessPanel));
            var panel = go.GetComponent<UI_LevelSuccessPanel>();
            Offer(panel.panel);
            // The panel's move in: when it ends the stars and rewards are revealed.
            TweenAlpha move = go.AddComponent<TweenAlpha>();
            move.duration = 0.3f;
            move.eventReceiver = go;
            move.callWhenFinished = "OnPanelMoveFinished";
            panel.stars = new UnlockStarComponent[3];
            for (int i = 0; i < panel.stars.Length; i++)
                panel.stars[i] = EngineLoop.Child(go, "Star" + i, typeof(UnlockStarComponent)).GetComponent<UnlockStarComponent>();
            panel.items = new SimpleItemIcon[4];
            for (int i = 0; i < panel.items.Length; i++)
                panel.items[i] = EngineLoop.Child(go, "Item" + i, typeof(SimpleItemIcon)).GetComponent<SimpleItemIcon>();
            // Each star's link to its panel points at this panel, as the asset's link does.
            return Scenes.LinkBack(go);
        }

        static GameObject LevelFailPanel()
        {
            GameObject go = EngineLoop.Prefab("LevelFailPanel", typeof(UI_LevelFailPanel));
            var panel = go.GetComponent<UI_LevelFailPanel>();
            Offer(panel.showItemPanel);
            // The free-try button sits in its own group, shown or hidden with it; its sprite is what the forced-trial guide points at.
            GameObject group = EngineLoop.Child(go, "FreeTryGroup");
            panel.freeTryBtn.transform.parent = group.transform;
            panel.freeTryBtn.gameObject.AddComponent<UISprite>();
            panel.propertys = new PropertySlider[4];
            for (int i = 0; i < panel.propertys.Length; i++)
                panel.propertys[i] = EngineLoop.Child(go, "Property" + i, typeof(PropertySlider)).GetComponent<PropertySlider>();
            return go;
        }

        /// <summary>The story dialogue: the dialog frame (the part that moves in), its picture, name and
        /// line under UIActiveWidget, and the tap that shows the next line.</summary>
        static GameObject DramaSystemPanel()
        {
            GameObject go = EngineLoop.Prefab("DramsSystemPanel", typeof(UIPanel), typeof(UI_DramaSystem));
            var panel = go.GetComponent<UI_DramaSystem>();
            GameObject frame = EngineLoop.Child(go, "DialogFrame");
            GameObject root = EngineLoop.Child(frame, "DialogRoot");
            panel.DialogRoot = root.transform;
            GameObject widget = EngineLoop.Child(root, "UIActiveWidget");
            EngineLoop.Child(widget, "SptNpcPic", typeof(UISprite));
            EngineLoop.Child(widget, "SptEffect", typeof(UISprite));
            EngineLoop.Child(widget, "LblChatContentDes", typeof(UILabel));
            EngineLoop.Child(widget, "LblChatNpcName", typeof(UILabel));
            PanelButton next = EngineLoop.Child(root, "BtnNextDialog", typeof(BoxCollider), typeof(PanelButton)).GetComponent<PanelButton>();
            next.target = go;
            next.method = "OnClickSkipDialogNextDialog";
            return go;
        }

        /// <summary>The level-end offer: a model slot per hero under the heroes', wings' and weapons' roots; each buy or
        /// upgrade button sits in its own group, shown or hidden with it.</summary>
        static void Offer(ShowItemPanel offer)
        {
            foreach (UIButton button in new[] { offer.buyAvatarBtn, offer.buyWingBtn, offer.buyWeaponBtn, offer.oneKeyLevelupBtn, offer.oneKeyStrengthenBtn })
                button.transform.parent = EngineLoop.Child(offer.gameObject, button.name + "Group").transform;
            offer.avatars = Slots(offer.avatarRoot, "Avatar");
            offer.wings = Slots(offer.wingRoot, "Wing");
            offer.weapons = Slots(offer.weaponRoot, "Weapon");
        }

        static GameObject[] Slots(GameObject root, string name)
        {
            var slots = new GameObject[Heroes];
            for (int i = 0; i < Heroes; i++)
                slots[i] = EngineLoop.Child(root, name + (i + 1));
            return slots;
        }
    }

    /// <summary>A button of a hand-built prefab: a click calls the named method of the panel, as the
    /// editor's button event (target and method name) does.</summary>
    public class PanelButton : MonoBehaviour
    {
        public GameObject target;
        public string method;

        void OnClick() { target.SendMessage(method); }
    }

    /// <summary>A toggle of a hand-built prefab: its change calls the named method of the panel, as the
    /// editor's toggle event does.</summary>
    public class PanelToggle : MonoBehaviour
    {
        public GameObject target;
        public string method;

        public void Set(GameObject panel, string name) { target = panel; method = name; }

        void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, () => target.SendMessage(method)); }
    }
}
