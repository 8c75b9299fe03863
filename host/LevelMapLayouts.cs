// The map screens as their prefabs hold them: the level map, the level detail with its sweep boards, the naming
// scene and the guides on the global object.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Host
{
    public static class LevelMapLayouts
    {
        [ModuleInitializer]
        internal static void Install()
        {
            Scenes.PanelLayouts["m_levelChoicePanelPrefab"] = LevelMap;
            Scenes.PanelLayouts["m_levelDetailPanelPrefab"] = LevelDetail;
            Scenes.PanelLayouts["m_inputPlayerNamePanelPrefab"] = NamePanel;
            // The tip a reward icon shows when pressed (UI_ItemIcon.UseItemTips loads it); set at each start, as the
            // engine's assets are (a new start of the engine forgets them).
            Scenes.GlobalObjectParts.Add(global => EngineLoop.SetAsset("UI/Prefab/ItemsTip", EngineLoop.Prefab("ItemsTip", typeof(ItemsTips))));
            Scenes.GlobalObjectParts.Add(Guides);
            // Scene 2: a new player names the hero (SceneCreatPlayer opens the name panel).
            Scenes.CreatePlayer = () =>
            {
                EngineLoop.SceneObject("SceneCreatPlayer", typeof(SceneCreatPlayer));
                EngineLoop.SceneObject("SceneBeginAnimation", typeof(SceneBeginAnimation));
            };
        }

        /// <summary>The guides on the global object: the group/step guide (GuideManager) and the level guide (PlayerGuideControler).</summary>
        static void Guides(GameObject global)
        {
            var steps = (GuideManager)global.AddComponent(typeof(GuideManager));
            steps.guidePrefab = GuideView().GetComponent<Guide>();
            var levels = (PlayerGuideControler)global.AddComponent(typeof(PlayerGuideControler));
            GameObject panel = EngineLoop.Prefab("GuidePanel");
            GuideView().transform.SetParent(panel.transform, false);
            levels.pre_guide = panel;
        }

        /// <summary>The guide view: the highlighted area takes taps ("GuideTrigger"), a tap anywhere ("ScreenTrigger") reads a talk.</summary>
        static GameObject GuideView()
        {
            GameObject go = EngineLoop.Prefab("Guide", typeof(Guide));
            Guide guide = go.GetComponent<Guide>();
            guide.m_trigger.gameObject.AddComponent<UIEventTrigger>();
            guide.m_trigger.name = "GuideTrigger";
            guide.m_screenTrigger.name = "ScreenTrigger";
            guide.m_mask.material = Resources.Load<Material>("Materials/GuideMask");
            // The talking panel that steps 8 and 11 open (Guide.OnEnable), hidden until a step shows it.
            Scenes.Link(guide, "m_talkingPanel", Node(go, "m_talkingPanel", typeof(UITalkingGuidePanel)));
            guide.m_talkingPanel.SetActive(false);
            // A tap beside the talk brings back the hand (Guide.OnClickBgBtn); it shows and hides with the talking panel.
            HeroLayouts.Button(guide.m_bgBtn, go, "OnClickBgBtn");
            guide.m_bgBtn.SetActive(false);
            return go;
        }

        /// <summary>A part of a prefab: asleep like the prefab, so its scripts wake in the copy only.</summary>
        static GameObject Node(GameObject parent, string name, params Type[] components)
        {
            GameObject go = EngineLoop.Prefab(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static GameObject LevelMap()
        {
            GameObject go = EngineLoop.Prefab("LevelChoicePanel", typeof(SelectLevelManager));
            GameObject arrows = Node(go, "ArrowButton");
            Node(arrows, "ButtonLeft", typeof(UIButton), typeof(UISprite));
            Node(arrows, "ButtonRight", typeof(UIButton), typeof(UISprite));
            Node(go, "ButtonReturn", typeof(UIButton), typeof(UISprite));
            Node(go, "Musk");
            GameObject view = Node(go, "Scroll View", typeof(UIPanel), typeof(UIScrollView));
            LevelItemTemplate(Node(view, "LevelItems"));
            Node(Node(view, "LeftEdge"), "RightEdge");
            GameObject box = Node(view, "RewordBox");
            Node(box, "Icon", typeof(UISprite), typeof(UIButton));
            Node(box, "Count", typeof(UILabel));
            Node(box, "IconEffect");
            GameObject goods = Node(go, "AllGoods");
            Node(Node(goods, "Goods"), "Icon", typeof(UISprite));
            Node(Node(goods, "BGS"), "BG", typeof(UISprite));
            GameObject stars = Node(go, "StarReword");
            Node(Node(stars, "Button"), "ButtonClose", typeof(UIButton));
            Node(stars.transform.Find("Button").gameObject, "ButtonReword", typeof(UIButton));
            Node(stars, "CountInfo", typeof(UILabel));
            // The box's reward slots, each an icon and a count.
            var slots = new LevelStarRewordItem[3];
            for (int i = 0; i < slots.Length; i++)
            {
                GameObject slot = Node(stars, "Item" + i, typeof(LevelStarRewordItem), typeof(UI_ItemIcon));
                Node(slot, "Icon", typeof(UISprite));
                Node(slot, "Count", typeof(UILabel));
                slots[i] = slot.GetComponent<LevelStarRewordItem>();
            }
            GameObject gift = Node(Node(go, "FloatingRoot"), "GiftRewordBox", typeof(UIButton), typeof(UISprite), typeof(GiftFloatingReword), typeof(RandomMoveAnimation));
            // The panel's links point at its own parts: the star reward board, the online box (its button shows a
            // sprite, its board is hidden) and the red packet board (hidden until the floating box opens it; its
            // reward button sits in a group it shows or hides).
            var map = go.GetComponent<SelectLevelManager>();
            Relink(ref map.m_levelStarReword, (LevelStarReword)stars.AddComponent(typeof(LevelStarReword)));
            map.m_levelStarReword.items = slots;
            Relink(ref map.m_onlineReword, Node(go, "OnlineReword", typeof(OnlineReword)).GetComponent<OnlineReword>());
            map.m_onlineReword.btn_box.gameObject.AddComponent<UISprite>();
            // Pack 5's point shows hero 1 (the kapo hero) with wings, once its mount holds more than its stage.
            GameObject mount = Node(map.m_onlineReword.moneyRewrod.o_point5, "ResourceUtilityPrefab", typeof(ResourceUtilityPrefab));
            mount.GetComponent<ResourceUtilityPrefab>().m_prefabID = 1001;
            Node(mount, "Stage");
            map.m_onlineReword.root.SetActive(false);
            foreach (Component hidden in new Component[] { map.m_levelStarReword, map.m_onlineReword.freeReword, map.m_onlineReword.moneyRewrod }) hidden.gameObject.SetActive(false);
            map.m_redPacketHander.btn_reword.transform.SetParent(Node(map.m_redPacketHander.gameObject, "RewordGroup").transform, false);
            // The draw's digit reels (each a content holding one number sprite) and the flying coin the effect clones.
            var reels = new FatasticScrollAnimation[4];
            for (int i = 0; i < reels.Length; i++)
            {
                GameObject reel = Node(map.m_redPacketHander.scrollNumberHander.gameObject, "Reel" + i, typeof(FatasticScrollAnimation));
                Node(Node(reel, "Content"), "Number", typeof(UISprite));
                reels[i] = reel.GetComponent<FatasticScrollAnimation>();
            }
            map.m_redPacketHander.scrollNumberHander.scrollAnimations = reels;
            RewordEffectHander coins = map.m_redPacketHander.rewordEffectHander;
            Scenes.Link(coins, "pre_gold", Node(coins.gameObject, "Gold", typeof(UISprite), typeof(TweenRotation), typeof(RewordEffectItem)));
            coins.pre_gold.SetActive(false);
            Relink(ref map.m_redPacketHander.giftFloatingReword, gift.GetComponent<GiftFloatingReword>());
            map.m_redPacketHander.gameObject.SetActive(false);
            // Saved hidden: Show opens it (and does nothing on a panel already shown).
            go.SetActive(false);
            return go;
        }

        /// <summary>Points a link at a part of the prefab, dropping the blank placeholder it held.</summary>
        static void Relink<T>(ref T link, T part) where T : Component
        {
            UnityEngine.Object.DestroyImmediate(link.gameObject);
            link = part;
        }

        /// <summary>Child 0 of LevelItems: the level button SelectLevelManager clones once per level.</summary>
        static void LevelItemTemplate(GameObject parent)
        {
            GameObject item = Node(parent, "item");
            Node(item, "BG", typeof(UISprite), typeof(UIButton), typeof(BoxCollider));
            GameObject star = Node(item, "Star");
            for (int i = 1; i <= 3; i++) Node(star, "Star" + i, typeof(UISprite));
            Node(Node(item, "LevelId", typeof(UILabel)), "Shadow", typeof(UILabel));
            GameObject effect = Node(item, "ActiveEffect");
            Node(effect, "eff_ui_item");
            Node(effect, "eff_ui_item_boss");
            GameObject head = Node(item, "Head");
            Node(Node(head, "Sword", typeof(UISprite)), "Sword", typeof(UISprite));
            Node(head, "Boss", typeof(UISprite));
            Node(head, "SwordAnimation");
            Node(head, "BossEffect");
            Node(item, "Unlockable");
            Node(Node(Node(item, "Arrows"), "Arrow"), "Icon", typeof(UISprite));
        }

        static GameObject LevelDetail()
        {
            GameObject go = EngineLoop.Prefab("LevelDetailPanel", typeof(UI_LevelDetailPanel));
            var panel = go.GetComponent<UI_LevelDetailPanel>();
            panel.startBtn.gameObject.AddComponent<UISprite>();
            // The level's rewards, the heroes to pick from, the star goals and the two team slots.
            for (int i = 0; i < 3; i++) panel.rewards.Add(Node(go, "Reward" + i, typeof(SimpleItemIcon)).GetComponent<SimpleItemIcon>());
            for (int i = 0; i < 5; i++)
            {
                var photo = Node(go, "Avatar" + i, typeof(AvatarViewComponent)).GetComponent<AvatarViewComponent>();
                UnityEngine.Object.DestroyImmediate(photo.panel.gameObject);
                photo.panel = panel;
                photo.useBtn.gameObject.AddComponent<UISprite>();
                panel.avatarPhotos.Add(photo);
            }
            panel.starGoals = new UILabel[3];
            for (int i = 0; i < 3; i++) panel.starGoals[i] = Node(go, "StarGoal" + i, typeof(UILabel)).GetComponent<UILabel>();
            panel.usedAvatars = new UseAvatarComponent[2];
            for (int i = 0; i < 2; i++)
            {
                panel.usedAvatars[i] = Node(go, "Team" + i, typeof(UseAvatarComponent)).GetComponent<UseAvatarComponent>();
                UnityEngine.Object.DestroyImmediate(panel.usedAvatars[i].panel.gameObject);
                panel.usedAvatars[i].panel = panel;
            }
            // The sweep boards, each a part of the panel with its own links; hidden until opened.
            UnityEngine.Object.DestroyImmediate(panel.sweepReadyBoard.gameObject);
            UI_SweepReadyBoard board = Node(go, "SweepReadyBoard", typeof(UI_SweepReadyBoard)).GetComponent<UI_SweepReadyBoard>();
            UnityEngine.Object.DestroyImmediate(board.m_sweepRewardBoard.gameObject);
            UnityEngine.Object.DestroyImmediate(board.m_sweepTipsBoard.gameObject);
            board.m_sweepRewardBoard = Node(go, "SweepRewardBoard", typeof(UI_SweepRewardBoard)).GetComponent<UI_SweepRewardBoard>();
            board.m_sweepTipsBoard = Node(go, "SweepTipsBoard", typeof(UI_SweepTipsBoard)).GetComponent<UI_SweepTipsBoard>();
            board.m_sweepRewardBoard.m_itemIconPrefab = EngineLoop.Prefab("ItemIcon", typeof(UI_ItemIcon));
            panel.sweepReadyBoard = board;
            board.m_sweepRewardBoard.gameObject.SetActive(false);
            board.m_sweepTipsBoard.gameObject.SetActive(false);
            board.gameObject.SetActive(false);
            return go;
        }

        static GameObject NamePanel()
        {
            GameObject go = EngineLoop.Prefab("InputPlayerNamePanel", typeof(UI_InputPlayerNamePanel));
            var panel = go.GetComponent<UI_InputPlayerNamePanel>();
            panel.m_randButton.name = "RandButton";
            panel.m_okButton.name = "OkButton";
            panel.m_lbName.name = "NameInput";
            return go;
        }
    }
}
