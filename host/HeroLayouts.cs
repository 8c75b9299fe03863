// The hero screens, as the editor's prefab files hold them: the main menu's avatar screen with its five
// model slots, hero icons, bottom button and price node, the right-hand menu and the sub-screens it clones (level-up,
// skills, wings, gold weapon, recommended loadout); the hero models, as the art's prefabs, answer Resources.Load.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using VeldaRel.ArmourWarrior;
using VeldaRel.ArmourWarrior.UI;

namespace Host
{
    public static class HeroLayouts
    {
        /// <summary>The heroes in the icon order of the avatar screen (UI_AvatarChoicePanel.avatarOrder).</summary>
        static readonly int[] Order = { 4, 2, 3, 1, 5 };

        [ModuleInitializer]
        internal static void Install()
        {
            Scenes.PanelLayouts["m_choiceAvatarPanelPrefab"] = AvatarChoicePanel;
            Scenes.GlobalObjectParts.Add(go =>
            {
                UI_Manager ui = go.GetComponent<UI_Manager>();
                ui.m_BuyAvatarTip = BuyAvatarTip();
                UnityEngine.Object.DestroyImmediate(ui.levelUpPrefab);
                ui.levelUpPrefab = LevelUpEffect();
            });
        }

        /// <summary>The level-up effect (J41, J43): its animation (here a one-second tween) reports its end to Finished.</summary>
        static GameObject LevelUpEffect()
        {
            GameObject go = EngineLoop.Prefab("LevelUpEff", typeof(LevelUpEffShow), typeof(TweenAlpha));
            Particle(go, "Effect");
            TweenAlpha tween = go.GetComponent<TweenAlpha>();
            tween.duration = 1f;
            tween.eventReceiver = go;
            tween.callWhenFinished = "Finished";
            return go;
        }

        /// <summary>The buy-a-hero tip (J42): a portrait per hero id under nobd, yes and no, one show/hide tween.
        /// Taps: BuyTipYes, BuyTipNo.</summary>
        static GameObject BuyAvatarTip()
        {
            GameObject go = EngineLoop.Prefab("BuyAvatarTip", typeof(BuyAvatarTipScript), typeof(UI_TweenGroup), typeof(TweenScale));
            var tip = go.GetComponent<BuyAvatarTipScript>();
            GameObject nobd = (GameObject)Scenes.GetField(tip, "nobd");
            for (int id = 1; id <= 5; id++) EngineLoop.Child(nobd, "Avatar" + id, typeof(UISprite));
            ((UIButton)Scenes.GetField(tip, "yesbtn")).name = "BuyTipYes";
            ((UIButton)Scenes.GetField(tip, "nobtn")).name = "BuyTipNo";
            TweenScale tween = go.GetComponent<TweenScale>();
            Tween(tween, null, null);
            UI_TweenGroup group = go.GetComponent<UI_TweenGroup>();
            Scenes.SetField(group, "m_tweeners", new UITweener[] { tween });
            Replace(tip, "m_tweenGroup", group);
            return go;
        }

        /// <summary>The avatar screen. Taps: AvatarIcon1..5 (by hero id), BottomBtn, ActorBtn, SkillBtn, WingsBtn,
        /// WeaponBtn, StartFightBtn, and the sub-screens' buttons.</summary>
        static GameObject AvatarChoicePanel()
        {
            Models();
            GameObject go = EngineLoop.Prefab("AvatarChoicePanel", typeof(UI_AvatarChoicePanel));
            var panel = go.GetComponent<UI_AvatarChoicePanel>();
            panel.m_bigMask1.SetActive(false);
            panel.m_bigMask2.SetActive(false);

            // The models stand on a stage of their own (ShowCenter hides the stage, not the screen).
            GameObject center = EngineLoop.Child(go, "Center");
            panel.m_avatarModeParent.SetParent(center.transform, false);
            for (int i = 0; i < Order.Length; i++)
                EngineLoop.Child(panel.m_avatarModeParent.gameObject, "AvatarMode" + i, typeof(ResourceUtilityPrefab))
                    .GetComponent<ResourceUtilityPrefab>().m_prefabID = 1000 + Order[i];
            EngineLoop.Child(go, "xuanrenjiemian_2");

            // Entrance effects, one per icon slot, and the screen's effects.
            panel.m_effectsPrefab = new GameObject[Order.Length];
            for (int i = 0; i < Order.Length; i++)
                panel.m_effectsPrefab[i] = Particle(panel.m_effectsParent.gameObject, "chuchang" + i);
            foreach (GameObject effect in new[] { panel.m_wingUpdateEffect, panel.m_levelUpEffect }) effect.AddComponent<ParticleSystem>();
            panel.m_avatarModeBackEffect.AddComponent<TweenPosition>().enabled = false;

            // The info bar (combat power, rating) slides with a tween; its arrow rises when the power grows.
            panel.avatarInfoBar.gameObject.AddComponent<TweenPosition>().enabled = false;
            UI_LabelNumberRoll roll = panel.avatarInfoBar.m_combatPowerLabelRoll;
            Replace(roll, "label", roll.GetComponent<UILabel>());
            GameObject arrow = panel.avatarInfoBar.m_arrowUp;
            arrow.AddComponent<UISprite>();
            foreach (Type t in new[] { typeof(TweenScale), typeof(TweenPosition), typeof(TweenAlpha) }) ((UITweener)arrow.AddComponent(t)).enabled = false;

            // Hero icons in the grid: a tap reports the slot to OnIconsClick.
            panel.m_avatarIcons = new UI_AvatarIcon[Order.Length];
            for (int i = 0; i < Order.Length; i++)
            {
                GameObject icon = EngineLoop.Child(panel.m_avatarIconsGrid.gameObject, "AvatarIcon" + Order[i],
                    typeof(UIButton), typeof(UISprite), typeof(UI_AudioTrigger), typeof(UI_AvatarIcon));
                Replace(icon.GetComponent<UI_AvatarIcon>(), "uibutton", icon.GetComponent<UIButton>());
                icon.GetComponent<UI_AudioTrigger>().m_type = UI_AudioTrigger.TriggerType.AvatarHead;
                panel.m_avatarIcons[i] = icon.GetComponent<UI_AvatarIcon>();
            }

            // The bottom button (buy, level up, awaken), its price node and the preview buttons.
            panel.m_bottomBtn.name = "BottomBtn";
            Button(panel.m_bottomBtn, go, "AvatarBottomBtnCallBack");
            Button(panel.m_bottomRecommendBtn, go, "OnBottomRecommendBtnClick");
            // The recommend view's own bottom button: hidden until that view shows it (RefreshBottomRecommendBtn).
            panel.m_bottomRecommendBtn.SetActive(false);
            CostNode(panel.m_costNode);
            CostNode(panel.m_bottomRecommendCostNode);
            Button(EngineLoop.Child(panel.m_previewButtons, "PreviewBtn", typeof(UIButton)), go, "OnPreviewBtnClick");
            Button(EngineLoop.Child(panel.m_previewButtons, "CancelPreviewBtn", typeof(UIButton)), go, "OnCancelPreviewBtnClick");

            // The left and right menus slide out and in; the right one's end opens the chosen sub-screen.
            Tween(panel.m_mainMenuLeftTP, go, "MainMenuLeftNodeMoveFinish");
            Tween(panel.m_mainMenuRightTP, go, "MainMenuRightNodeMoveFinish");
            Tween(panel.m_bottoBtnTP, null, null);
            GameObject rightNodes = EngineLoop.Child(go, "UIRightNodes");
            panel.m_mainMenuRightTP.transform.SetParent(rightNodes.transform, false);
            RightMenu(panel);

            // The gift buttons sit beside the right menu's parent, where MainMenuRight looks for them.
            panel.m_giftButtons.name = "GiftButtons";
            panel.m_giftButtons.gameObject.AddComponent<RandomMoveAnimation>();
            // Its shortcut buttons open the gift screen on the kapo, wing and role packs.
            Button(panel.m_giftButtons.m_kapoGiftBtn, panel.m_giftButtons.gameObject, "OnGift1BtnClick");
            Button(panel.m_giftButtons.m_wingGiftBtn, panel.m_giftButtons.gameObject, "OnGift2BtnClick");
            Button(panel.m_giftButtons.m_roleGiftBtn, panel.m_giftButtons.gameObject, "OnGift3BtnClick");

            // The sub-screens, cloned under m_UIRightNode by the screen's Start (matched by prefab name).
            EngineLoop.SetAsset("UI/Prefab/NewXiaoBao/PlayerLevelUpPrefab/PlayerLevelUpPre", LevelUpView());
            foreach (GameObject blank in new[] { panel.m_skillPanelPrefab, panel.m_wingPanelPrefab, panel.m_weaponPanelPrefab, panel.m_recommendViewPrefab })
                UnityEngine.Object.DestroyImmediate(blank);
            panel.m_skillPanelPrefab = SkillPanel();
            panel.m_wingPanelPrefab = WingPanel();
            panel.m_weaponPanelPrefab = WeaponPanel();
            panel.m_recommendViewPrefab = RecommendView();
            return Scenes.LinkBack(go);
        }

        /// <summary>The hero models (1001..1005) and their gold looks (1006..1010): an animator, wings, skill
        /// effects and the weapon's particles (hero 3 holds four, and his shield).</summary>
        static void Models()
        {
            for (int id = 1001; id <= 1010; id++)
            {
                int hero = (id - 1001) % 5 + 1;
                GameObject model = EngineLoop.Prefab("Avatar" + id, typeof(Animator), typeof(AvatarWings), typeof(AvatarSkill));
                for (int p = 0; p < (hero == 3 ? 4 : 1); p++) Particle(model, "WeaponEffect" + p);
                if (hero == 3) EngineLoop.Child(model, "aigeshidun");
                EngineLoop.SetAsset("Prefab/Avatar/" + id, model);
            }
        }

        /// <summary>The right-hand menu: hero, skill, wing and weapon buttons (children 0..3, each with its icon as
        /// child 0), their red points and effects, and the start-fight button.</summary>
        static void RightMenu(UI_AvatarChoicePanel panel)
        {
            GameObject node = panel.m_mainMenuRightTP.gameObject;
            MainMenuRight menu = node.AddComponent<MainMenuRight>();
            menu.avatarChoicePanel = panel;
            menu.tp = panel.m_mainMenuRightTP;
            menu.redPoints = new System.Collections.Generic.List<GameObject>();
            menu.effects = new System.Collections.Generic.List<GameObject>();
            menu.audioTriggers = new System.Collections.Generic.List<UI_AudioTrigger>();
            foreach (string b in new[] { "ActorBtn", "SkillBtn", "WingsBtn", "WeaponBtn" })
            {
                GameObject button = EngineLoop.Child(node, b, typeof(UIButton), typeof(UI_AudioTrigger));
                EngineLoop.Child(button, "Icon", typeof(UISprite));
                menu.redPoints.Add(EngineLoop.Child(button, "RedPoint", typeof(UISprite)));
                menu.effects.Add(EngineLoop.Child(button, "Effect"));
                // Each menu button speaks the shown hero's line for that menu (SetAudioTriggers gives the voice id).
                button.GetComponent<UI_AudioTrigger>().m_type = UI_AudioTrigger.TriggerType.AvatarHead;
                menu.audioTriggers.Add(button.GetComponent<UI_AudioTrigger>());
                Button(button, node, "On" + b + "Click");
            }
            panel.m_startFightBtn.name = "StartFightBtn";
            Button(panel.m_startFightBtn, node, "OnGoFightBtnClick");
        }

        /// <summary>The level-up view (J41, J42): hero names by id, the property views, the one-key and buy buttons.</summary>
        static GameObject LevelUpView()
        {
            GameObject go = EngineLoop.Prefab("PlayerLevelUpPre", typeof(PlayerLevelUpView));
            var view = go.GetComponent<PlayerLevelUpView>();
            view.viewBody.gameObject.AddComponent<TweenPosition>().enabled = false;
            for (int id = 1; id <= 5; id++) EngineLoop.Child(view.NameNode, "Name" + id, typeof(UISprite));
            GameObject buttons = EngineLoop.Child(go, "Buttons");
            view.checkBtn.transform.SetParent(buttons.transform, false);
            view.checkBtn.name = "LevelUpCheckBtn";
            view.checkBtn.gameObject.AddComponent<UI_AudioTrigger>();
            view.backBtn.name = "LevelUpBackBtn";
            view.spendIcon.AddComponent<UISprite>();
            GameObject property = EngineLoop.Prefab("PropertyPre", typeof(PropertyPreScripts));
            property.GetComponent<PropertyPreScripts>().propertySliderPrefab = EngineLoop.Prefab("PropertySlider", typeof(PropertySlider));
            view.propertyPrefab = property;
            return go;
        }

        /// <summary>The skill screen (J45): four skill cells in Background/Grid.</summary>
        static GameObject SkillPanel()
        {
            GameObject go = EngineLoop.Prefab("SkillPanel", typeof(SkillView), typeof(SkillViewModel));
            var model = go.GetComponent<SkillViewModel>();
            var view = go.GetComponent<SkillView>();
            Replace(model, "View", view);
            Tween(view.ShowAnimation, go, "OnShowEnd");
            Tween(view.HideAnimatioin, go, "OnHideEnd");
            view.CloseButton.name = "SkillCloseBtn";
            GameObject grid = EngineLoop.Child(EngineLoop.Child(go, "Background"), "Grid", typeof(UIGrid));
            for (int i = 0; i < 4; i++)
            {
                GameObject cell = EngineLoop.Child(grid, "SkillCell" + i, typeof(SkillCellView), typeof(SkillCellViewModel));
                var cellView = cell.GetComponent<SkillCellView>();
                Replace(cell.GetComponent<SkillCellViewModel>(), "View", cellView);
                // Choosing a cell previews its skill on the model (the toggle's change reaches SkillViewModel.OnSelectChanged).
                cellView.SkillToggle.gameObject.AddComponent<PanelToggle>().Set(go, "OnSelectChanged");
                cellView.SkillUnlock.name = "SkillUnlock" + i;
                cellView.SkillUpgrade.name = "SkillUpgrade" + i;
                foreach (GameObject effect in new[] { cellView.UpgradeEffect, cellView.UnlockEffect }) effect.AddComponent<ParticleSystem>();
            }
            return Scenes.LinkBack(go);
        }

        /// <summary>The wing screen (J44, J43): buy (real money), one level, all levels (real money).</summary>
        static GameObject WingPanel()
        {
            GameObject go = EngineLoop.Prefab("NewWingPanel", typeof(UI_NewWingPanel));
            Button(EngineLoop.Child(go, "WingBuyBtn", typeof(UIButton)), go, "OnBuyWingClick");
            Button(EngineLoop.Child(go, "WingLevelUpBtn", typeof(UIButton)), go, "OnLevelupClick");
            Button(EngineLoop.Child(go, "WingOneKeyBtn", typeof(UIButton)), go, "OnOneKeyLevelupClick");
            return go;
        }

        /// <summary>The gold weapon screen (J44, J43): buy (real money), one level (diamonds).</summary>
        static GameObject WeaponPanel()
        {
            GameObject go = EngineLoop.Prefab("WeaponPanel", typeof(WeaponManager));
            Button(EngineLoop.Child(go, "WeaponBuyBtn", typeof(UIButton)), go, "OnBuyClick");
            Button(EngineLoop.Child(go, "WeaponLevelUpBtn", typeof(UIButton)), go, "OnLevelupClick");
            return go;
        }

        /// <summary>The recommended loadout before battle (J46).</summary>
        static GameObject RecommendView()
        {
            GameObject go = EngineLoop.Prefab("RecommendView", typeof(RecommendViewScript));
            var view = go.GetComponent<RecommendViewScript>();
            view.viewBody.AddComponent<TweenPosition>().enabled = false;
            view.btnBuy.AddComponent<UISprite>();
            view.spendImg.AddComponent<UILabel>();
            // The wing and weapon previews: one model per hero.
            foreach (GameObject mode in new[] { view.wingMode, view.weaponMode })
            {
                WeaponModel models = mode.AddComponent<WeaponModel>();
                models.RoleModel = new GameObject[5];
                for (int id = 1; id <= 5; id++) models.RoleModel[id - 1] = EngineLoop.Child(mode, "Role" + id);
            }
            view.startFight.name = "RecommendStartFight";
            view.checkBtn.name = "RecommendCheckBtn";
            view.backBtn.name = "RecommendBackBtn";
            return go;
        }

        // ---------------------------------------------------------------- helpers

        static GameObject Particle(GameObject parent, string name)
        {
            return EngineLoop.Child(parent, name, typeof(ParticleSystem));
        }

        /// <summary>A price node as RefreshCostNode reads it: NotRmbNode/Currency, NotRmbNode/Price and RmbNode.</summary>
        static void CostNode(GameObject node)
        {
            GameObject notRmb = EngineLoop.Child(node, "NotRmbNode");
            EngineLoop.Child(notRmb, "Currency", typeof(UISprite));
            EngineLoop.Child(notRmb, "Price", typeof(UILabel));
            EngineLoop.Child(node, "RmbNode", typeof(UILabel));
        }

        /// <summary>A tween of the prefab, at rest, whose end is reported by name to the receiver.</summary>
        static void Tween(UITweener tween, GameObject receiver, string method)
        {
            tween.duration = 0.2f;
            tween.enabled = false;
            if (receiver == null) return;
            tween.eventReceiver = receiver;
            tween.callWhenFinished = method;
        }

        /// <summary>A button whose click calls the named method on the target object, as the editor's button event.</summary>
        internal static void Button(GameObject button, GameObject target, string method)
        {
            if (button.GetComponent<UIButton>() == null) button.AddComponent<UIButton>();
            if (button.GetComponent<Collider>() == null) button.AddComponent<BoxCollider>();
            PanelButton click = button.AddComponent<PanelButton>();
            click.target = target;
            click.method = method;
        }

        /// <summary>Points a link at a component of the prefab, dropping the blank placeholder it held.</summary>
        static void Replace(Component owner, string field, Component value)
        {
            FieldInfo f = Scenes.Field(owner.GetType(), field);
            var blank = f.GetValue(owner) as Component;
            f.SetValue(owner, value);
            if (blank != null && blank.gameObject != value.gameObject) UnityEngine.Object.DestroyImmediate(blank.gameObject);
        }
    }
}
