// The store, gift-pack and top-up screens, as the editor's prefab files hold them: the store's two tabs
// with their views and pack tiles, the gift screen's packs, the top-up prompt's tween and the reward popup's icon.
using System.Runtime.CompilerServices;
using UnityEngine;
using VeldaRel.ArmourWarrior.UI;

namespace Host
{
    public static class StoreLayouts
    {
        [ModuleInitializer]
        internal static void Install()
        {
            Scenes.PanelLayouts["m_quataNexStorePanelPrefab"] = QuataNexStorePanel;
            Scenes.PanelLayouts["m_haoHuaLiBaoPanePrefab"] = GiftPanel;
            Scenes.GlobalObjectParts.Add(go =>
            {
                UI_Manager ui = go.GetComponent<UI_Manager>();
                ui.PointOutPrefab = Popup("PointOut", typeof(PointOutScript));
                UnityEngine.Object.DestroyImmediate(ui.m_ADimeGiftPanlePerfab);
                ui.m_ADimeGiftPanlePerfab = Popup("ADimeGiftPanel", typeof(ADimeGiftPanel));
                ui.m_congratulationToGetSource = Congratulations();
            });
        }

        /// <summary>The store: the gold tab (every Store row as a tile) and the gift tab (the packs on sale).</summary>
        static GameObject QuataNexStorePanel()
        {
            GameObject go = EngineLoop.Prefab("QuataNexStorePanel", typeof(UI_QuataNexStorePanel));
            UI_QuataNexStorePanel panel = go.GetComponent<UI_QuataNexStorePanel>();
            GameObject tile = StoreBox();
            Tab(go, panel.goldBtn, WealthData.Type.Gold, tile, true);
            Tab(go, panel.giftBtn, WealthData.Type.Gift, tile, false);
            return Scenes.LinkBack(go);
        }

        static void Tab(GameObject panel, UIButton button, WealthData.Type type, GameObject tile, bool selected)
        {
            TabItem tab = button.gameObject.AddComponent<TabItem>();
            tab.selectObj = EngineLoop.Child(button.gameObject, "Select", typeof(UISprite));
            tab.noSelectObj = EngineLoop.Child(button.gameObject, "NoSelect", typeof(UISprite));
            tab.isSelect = selected;
            // The view's first child is its scroll view, which holds the grid of tiles.
            GameObject view = EngineLoop.Child(panel, type + "View");
            GameObject scroll = EngineLoop.Child(view, "ScrollView", typeof(UIScrollView));
            GameObject grid = EngineLoop.Child(scroll, "Grid", typeof(UIGrid));
            GameObject empty = EngineLoop.Child(view, "SellEmpty", typeof(UILabel));
            empty.GetComponent<UILabel>().text = "礼包已售罄";
            ItemView items = view.AddComponent<ItemView>();
            items.itemType = type;
            items.StoreBoxPrefab = tile;
            items.boxGrid = grid.GetComponent<UIGrid>();
            items.giftSellEmpty = empty;
            tab.selectView = view;
        }

        /// <summary>One pack tile: its buy button has the three children the store's drag handler turns on and off.</summary>
        static GameObject StoreBox()
        {
            GameObject go = EngineLoop.Prefab("StoreBox", typeof(StoreBoxConfig));
            StoreBoxConfig box = go.GetComponent<StoreBoxConfig>();
            box.buyButton.gameObject.AddComponent<UISprite>().spriteName = "ButtonBuy";
            for (int i = 0; i < 3; i++) EngineLoop.Child(box.buyButton.gameObject, "Part" + i, typeof(UISprite));
            return go;
        }

        /// <summary>The gift screen: packs role, wing, kapo and one-dime are activities 3 to 6 (GIFTPAKEGE order).
        /// The view sits on the panel's root beside its view model, so both show and hide together. Taps: Buy, GiftReturnBtn.</summary>
        static GameObject GiftPanel()
        {
            GameObject go = Scenes.LinkBack(EngineLoop.Prefab("HaoHuaLiBaoPanel", typeof(GiftPakegeViewModel), typeof(GiftPakegeView)));
            GiftPakegeViewModel panel = go.GetComponent<GiftPakegeViewModel>();
            HeroLayouts.Button(EngineLoop.Child(go, "GiftReturnBtn", typeof(UIButton)), go, "OnReturnClick");
            panel.Model.pakegeIds = new int[] { 3, 4, 5, 6 };
            panel.View.soundIds = new int[] { 801, 801, 801 };
            panel.View.Buy.gameObject.AddComponent<UISprite>();
            panel.View.Buy.gameObject.AddComponent<BoxCollider>();
            panel.View.Currency.text = "";
            // The wing pack's turntable: one slot per hero's wings and its turn, at rest where WingsGiftController.Reset puts it.
            GameObject nodes = EngineLoop.Child(panel.View.WingPakege, "AvatarNodes", typeof(WingsGiftController), typeof(TweenRotation));
            for (int i = 1; i <= 5; i++) EngineLoop.Child(nodes, "Wing" + i);
            TweenRotation turn = nodes.GetComponent<TweenRotation>();
            turn.from.y = 360;
            turn.to.y = 288;
            turn.enabled = false;
            return go;
        }

        /// <summary>A popup that its tween group shows and hides with one tween (the top-up prompt, the one-dime pack).</summary>
        static GameObject Popup(string name, System.Type script)
        {
            GameObject go = EngineLoop.Prefab(name, script, typeof(UI_TweenGroup), typeof(TweenScale));
            TweenScale tween = go.GetComponent<TweenScale>();
            tween.duration = 0.2f;
            tween.enabled = false;
            UI_TweenGroup group = go.GetComponent<UI_TweenGroup>();
            Scenes.SetField(group, "m_tweeners", new UITweener[] { tween });
            Scenes.SetField(go.GetComponent(script), "m_tweenGroup", group);
            return go;
        }

        /// <summary>The reward popup: its icons are made from an item icon prefab. Tap: CongratulationsCloseBtn.</summary>
        static GameObject Congratulations()
        {
            GameObject go = EngineLoop.Prefab("CongratulationsToGet", typeof(UI_CongratulationsToGet));
            go.GetComponent<UI_CongratulationsToGet>().m_itemIconPrefab = EngineLoop.Prefab("ItemIcon", typeof(UI_ItemIcon));
            HeroLayouts.Button(EngineLoop.Child(go, "CongratulationsCloseBtn", typeof(UIButton)), go, "OnClose");
            return go;
        }
    }
}
