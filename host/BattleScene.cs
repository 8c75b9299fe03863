// Scene 5, the battle: the objects StartInit and its peers look up by name, and the prefabs their
// Resources.Load paths name (heroes, enemies, joysticks, drops), as the editor's scene and prefab
// files hold them.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Host
{
    public static class BattleScene
    {
        /// <summary>The heroes' models (AvatarAdvance.strSkinRes) and the enemies' (the refresh tables' monster names).</summary>
        public static readonly string[] HeroModels = { "zhaoyun", "guanyu", "zhangfei", "lvbu", "machao" };
        public static readonly string[] EnemyModels = { "bubing", "gongbing", "manjiangkui" };

        /// <summary>The drop pools StartInit builds (Art/wupin/...), by name.</summary>
        static readonly string[] DropModels =
        {
            "jinbi", "bianshenjingshi", "jinghe", "kaishoujingshi", "shouyiinjingshi", "wuqijingshi", "zhuangbeisuipian",
            "diaoluo_wuqi_8", "diaoluo_fangju_9", "diaoluo_xianglian_10", "chibanghexin_11", "chibanghexin_12", "chibanghexin_13",
            "chibanghexin_14", "jinbi_xiao_tong", "jinbi_da_tong", "jinbi_xiao_yin", "jinbi_da_yin", "jinbi_xiao_jin", "jinbi_da_jin", "zuanshi_21",
        };

        [ModuleInitializer]
        internal static void Install()
        {
            Scenes.Battle = Build;
        }

        /// <summary>Makes scene 5's root objects.</summary>
        public static void Build()
        {
            foreach (string model in HeroModels)
            {
                EngineLoop.SetAsset("Player/" + model + "/PlayerControl", Hero(model));
                EngineLoop.SetAsset("Player/" + model + "_gold/PlayerControl", Hero(model + "_gold"));
            }
            foreach (string model in EnemyModels)
                EngineLoop.SetAsset("Enemy/" + model, Enemy(model));
            foreach (string model in DropModels)
                EngineLoop.SetAsset("Art/wupin/" + model, Drop(model));

            // The camera rig: "MainCamera" is moved by the hero's follow code, "MainCameraNode" plays
            // the camera animations, "Main Camera" renders and carries the floating text and bars.
            GameObject rig = EngineLoop.SceneObject("MainCamera");
            rig.transform.position = new Vector3(0, 10, -8);
            GameObject node = EngineLoop.Child(rig, "MainCameraNode", typeof(Animator));
            GameObject cam = EngineLoop.Child(node, "Main Camera", typeof(Camera), typeof(MyGUIGL), typeof(MyGUI_ProgressBar),
                typeof(MotionBlur), typeof(MobileBloom), typeof(HeatDistortion));
            cam.tag = "MainCamera";

            GameObject start = EngineLoop.SceneObject("PlayerStartPos");
            start.transform.position = Vector3.zero;
            GameObject arrow = EngineLoop.SceneObject("zhixiangjiantou");
            EngineLoop.SceneObject("ScreenUI");
            FightingPanel();
            FirstBattleTip();

            // Made last, so the camera, the HUD and the start point exist when StartInit wakes.
            GameObject mgr = EngineLoop.SceneObject("AEnemyMgr", typeof(StartInit), typeof(EnemyMgr), typeof(EnemyMgr_Boss01));
            var startInit = mgr.GetComponent<StartInit>();
            Unlink(startInit, "m_PlayerMoveController_ActionsFunc", "m_EnemyMgrFunc", "m_EnemyMgr_Boss01Func", "m_EnemyMgrObj");
            Scenes.Link(startInit, "joystickPrefab", Joystick());
            Scenes.Link(startInit, "joystickButtonPrefab", JoystickButton());
            Unlink(mgr.GetComponent<EnemyMgr>(), "StartInitFunc", "m_EnemyMgrObj");
            Unlink(mgr.GetComponent<EnemyMgr_Boss01>(), "m_PlayerMoveController_ActionsFunc", "m_EnemyMgrFunc", "m_EnemyMgrObj");
        }

        /// <summary>The battle HUD: the hero buttons, pause, potions, the attack button and the labels.
        /// Taps: AttackButton, SkillButton0..3, HeroHead0..2 (by team index), HPItemButton, MPItemButton.</summary>
        static void FightingPanel()
        {
            GameObject panel = EngineLoop.SceneObject("Panel_Fighting", typeof(UIPanel), typeof(UIpanel_Fighting));
            var hud = panel.GetComponent<UIpanel_Fighting>();
            hud.m_BossWarning.SetActive(false);
            hud.m_ZhiYin.SetActive(false);
            GameObject attack = EngineLoop.Child(panel, "AttackButton", typeof(UIButton), typeof(UISprite), typeof(AttackButtonUI));
            attack.GetComponent<UISprite>().spriteName = "attack";
            var buttons = attack.GetComponent<AttackButtonUI>();
            for (int i = 0; i < 4; i++)
            {
                int skill = i;
                Scenes.Button(panel, "SkillButton" + i, () => buttons.OnSkillClick(skill));
            }
            for (int i = 0; i < 3; i++)
            {
                int hero = i;
                Scenes.Button(panel, "HeroHead" + i, () => hud.OnHeroClick(hero));
            }
            Scenes.Button(panel, "HPItemButton", hud.OnHPItemClick);
            Scenes.Button(panel, "MPItemButton", hud.OnMPItemClick);
        }


        /// <summary>The first battle's tip (StartInit hides it; the HUD shows it at the first guide step); its button closes it.</summary>
        static void FirstBattleTip()
        {
            GameObject tip = EngineLoop.SceneObject("Panel_xinshouzhiyin", typeof(UIPanel), typeof(UI_XinShouZhiYin));
            tip.AddComponent<UILabel>().text = "Tap the attack button to strike.";
            GameObject ok = EngineLoop.Child(tip, "Button_ZhiYinOK", typeof(UIButton), typeof(UISprite));
            EventDelegate.Add(ok.GetComponent<UIButton>().onClick, tip.GetComponent<UI_XinShouZhiYin>().OnSurClick);
        }

        /// <summary>A hero: its controller, animator (the states its parameters enter), body bones and shadow.</summary>
        static GameObject Hero(string model)
        {
            GameObject go = EngineLoop.Prefab("PlayerControl", typeof(CharacterController), typeof(NavMeshAgent), typeof(Animator), typeof(PlayerMoveController_Actions));
            var ctrl = go.GetComponent<PlayerMoveController_Actions>();
            Scenes.Link(ctrl, "character", go.transform);
            Unlink(ctrl, "m_EnemyMgrObj", "m_EnemyMgrFunc", "m_EnemyMgr_Boss01Func", "m_StartInitFunc", "m_chibang", "m_chibang_bangding",
                "m_matPlayerBip01", "m_matPlayerShadow", "joystickPrefab", "joystickButtonPrefab", "cursorPrefab");
            Scenes.Link(ctrl, "m_PlayerControl", go.GetComponent<CharacterController>());
            Scenes.Link(ctrl, "m_NavObj", go.GetComponent<NavMeshAgent>());
            ctrl.m_NavObj.enabled = false;
            GameObject body = EngineLoop.Child(go, model);
            GameObject bip = EngineLoop.Child(body, "Bip01");
            bip.transform.localPosition = new Vector3(0, 1, 0);
            EngineLoop.Child(EngineLoop.Child(EngineLoop.Child(bip, "Bip01 Pelvis"), "Bip01 Spine"), "Bip01 Spine1");
            EngineLoop.Child(go, "CJ_Shadow_001");
            EngineLoop.Child(go, "CJ_texiao_001");
            EngineLoop.Child(go, "CJ_texiao_002");

            Animator anim = go.GetComponent<Animator>();
            anim.AddTransition("iActionState", 3, "Attack01");
            for (int i = 0; i < 4; i++)
                anim.AddTransition("iActionState", 50 + i, "AttackSkill0" + (i + 1));
            anim.AddTransition("iActionState", 5, "BeHit1");
            anim.AddTransition("iActionState", 30, "Defense31");
            foreach (string state in new[] { "Attack01", "AttackSkill01", "AttackSkill02", "AttackSkill03", "AttackSkill04", "BeHit1", "Defense31" })
                anim.AddExit(state, "Ground");
            anim.SetEntry("Ground");
            return go;
        }

        /// <summary>An enemy: animator (attack and hit states go back to Ground, the run moves it), body, shadow and head bar.</summary>
        static GameObject Enemy(string model)
        {
            GameObject go = EngineLoop.Prefab(model, typeof(Animator), typeof(Rigidbody), typeof(NavMeshAgent));
            GameObject bip = EngineLoop.Child(go, "Bip01");
            bip.transform.localPosition = new Vector3(0, 1, 0);
            EngineLoop.Child(go, "CJ_Shadow_001");
            EngineLoop.Child(EngineLoop.Child(go, "HPState02"), "HP01");
            Animator anim = go.GetComponent<Animator>();
            foreach (string state in new[] { "Attack01", "AttackSkill01", "BeHit1", "BeHit2", "RageAction01", "RageAction02" })
                anim.AddExit(state, "Ground");
            anim.SetEntry("Ground");
            // The run clip carries the body forward: fForward 1 runs 3 units a second.
            anim.AddRootMotion("fForward", 3f);
            return go;
        }

        /// <summary>A pickup: its animator plays "Start" as it flies.</summary>
        static GameObject Drop(string model)
        {
            return EngineLoop.Prefab(model, typeof(Animator));
        }

        /// <summary>The virtual stick: the knob and its background ring.</summary>
        static GameObject Joystick()
        {
            GameObject go = EngineLoop.Prefab("Joystick", typeof(GUITexture), typeof(JoystickPad1));
            EngineLoop.Child(go, "Background", typeof(GUITexture));
            return go;
        }

        static GameObject JoystickButton()
        {
            GameObject go = EngineLoop.Prefab("JoystickButton", typeof(JoystickButtons));
            var buttons = go.GetComponent<JoystickButtons>();
            var list = new List<GUITexture>();
            for (int i = 0; i < 4; i++)
                list.Add(EngineLoop.Child(go, "Button" + i, typeof(GUITexture)).GetComponent<GUITexture>());
            buttons.m_GUICButtonArray = list.ToArray();
            return go;
        }

        /// <summary>Empties links that the scene file leaves empty, dropping the blank placeholders they held.</summary>
        static void Unlink(Component owner, params string[] fields)
        {
            foreach (string name in fields)
                Scenes.Link(owner, name, null);
        }
    }
}
