// Part of the player's tables (the Unity player stand-in; see Program): the map's shop, free rewards, settings, rating and news popups.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MapShopScene
{
    public static readonly (int Index, string Name, string[] Objects)[] Scenes =
    {
        (2, "Map", new[] { "-UICoinIAP", "-Setting:SettingControler", "btnSetting:Button", "ResourceMapHandle", "NewRestaurant" }),
    };

    public static readonly (string Field, string Value)[] Fields =
    {
        ("BoostShopControler.items", "6 Boost:ItemBoostShop"), ("FreeCoinGem.RewardFreeCoin", "4"), ("FreeCoinGem.RewardFreeGem", "4"),
        ("SettingControler.spriteFlag", "10"), ("SettingControler.spriteFlagDeselected", "10"), ("SettingSoundMusic._icon", "2"),
        ("SettingSoundMusic._press", "2"), ("UIPopupMoreLanguage.modelLanguage", "10 Flag:ModelLanguage,Image"), ("TutorialMap.Tutorial", "42"),
    };

    public static readonly (string Path, string[] Components)[] Prefabs =
    {
        ("Prefab/gamePlay/IAPScreen", new[] { "ShopManager", "BoostShopControler", "IAPInfo" }),
        ("Prefab/StarterPack", new[] { "StarterPackControler", "UIStarterPack" }),
        ("Prefab/RewardRate", new[] { "RewardRating" }),
        ("Prefab/WhatNew", new[] { "UIWhatNews" }),
        ("Prefab/Map/PopPromote", new[] { "RewardPromote" }),
        ("UI/GiftBox", new[] { "UIEffectHandle", "EventTrigger" }), ("UI/MessageBox", new[] { "UIMessageBox" }), ("UI/LoadIndicator", new[] { "UILoadingIndicator" }),
        ("Map/ConfirmPopupIAP", new[] { "ConfirmPopupIAP" }), ("Map/RatingPopup", new[] { "RatingPopup" }), ("Map/Reward", new[] { "RewardPopUp" }), ("Map/EffectGem", new[] { "UIEffectCoinGem" }),
        ("Map/PopupVip", new[] { "IAPVip" }), ("Map/PopupVipIOS", new[] { "IAPVipIOS", "ScrollFx" }), ("Map/PopupBuyVip", new[] { "BuyIAPVip" }),
    };

    /// <summary>The shop's booster rows, in BoostShopControler.items order.</summary>
    private static readonly KindBoost[] Boosts = { KindBoost.Boost1, KindBoost.Boost2, KindBoost.Boost3, KindBoost.BoostIce, KindBoost.BoostCake, KindBoost.BoostServeFast };

    private static readonly IAPType[] GemPacks = { IAPType.IAP_25_GEMS, IAPType.IAP_45_GEMS, IAPType.IAP_100_GEMS, IAPType.IAP_GEM_PACK1, IAPType.IAP_GEM_PACK2, IAPType.IAP_GEM_PACK3 };

    private static readonly IAPType[] Bundles = { IAPType.IAP_BUNDLES_1, IAPType.IAP_BUNDLES_2, IAPType.IAP_BUNDLES_3, IAPType.IAP_BUNDLES_4 };

    /// <summary>Lays out what the tables can't say, once a scene or prefab is built: UIManager's prefabs; the shop's pack rows,
    /// booster rows and free-coins panel (its free tab); the prefabs that the map's handle and popup canvas instantiate; the
    /// settings' sliders, language popup and the map's settings button; the map tutorial's step screens.</summary>
    public static void Arrange(List<Component> made)
    {
        foreach (Component c in made.ToArray())
        {
            if (c is UIManager ui)
            {
                ui.uiEffectHandle = Program.Prefab("UI/GiftBox");
                ui.uiMessageBox = Program.Prefab("UI/MessageBox");
                ui.uiLoadIndicator = Program.Prefab("UI/LoadIndicator");
                ui.uiShop = Program.Prefab("Prefab/gamePlay/IAPScreen");
            }
            else if (c is UIEffectHandle gift) gift.transform.Find("iconLuckyBox").gameObject.AddComponent<EventTrigger>();
            else if (c is UIMapHandle map)
            {
                Program.Set(map, "prefabIAPScreen", Program.Prefab("Prefab/gamePlay/IAPScreen"));
                Program.Set(map, "prefabStarterPack", Program.Prefab("Prefab/StarterPack"));
                map.PopupConfirmIAP = Program.Prefab("Map/ConfirmPopupIAP");
            }
            else if (c is ShopManager shop)
            {
                shop.RewardGem = Program.Prefab("Map/Reward");
                FreeCoinGem free = shop.popupFree.AddComponent<FreeCoinGem>();
                SceneBuilder.FillReferences(free, made);
                Engine.PrefabBuilt(new List<Component> { free });
                foreach (IAPType pack in GemPacks) Under(shop.popupBuyGem.transform, pack + ":IAPItem", false).GetComponent<IAPItem>().iapType = pack;
                foreach (IAPType pack in Bundles) Under(shop.popuBundles.transform, pack + ":IAPItem", false).GetComponent<IAPItem>().iapType = pack;
            }
            else if (c is BoostShopControler boosts)
                for (int i = 0; i < boosts.items.Length && i < Boosts.Length; i++)
                {
                    boosts.items[i].kindBoost = Boosts[i];
                    boosts.items[i].transform.SetParent(boosts.GetComponent<ShopManager>().popupBoostShop.transform, false);
                }
            else if (c is UIStarterPack starter) Program.Set(starter, "prefabEffectGem", Program.Prefab("Map/EffectGem"));
            else if (c is CanvasPopupMap canvas)
            {
                canvas.popupRating = Program.Prefab("Map/RatingPopup");
                canvas.popupWhatNew = Program.Prefab("Prefab/WhatNew");
                canvas.popupCommingSoon = Program.Prefab("Prefab/CommingSoon"); // the popup MapController.callComingSoon shows too: art, no code reads it
                canvas.popupVipIAP = Program.Prefab("Map/PopupVip");
                canvas.popupVipIAPIOS = Program.Prefab("Map/PopupVipIOS");
                canvas.popupBuyIAPVip = Program.Prefab("Map/PopupBuyVip");
                SettingControler setting = made.OfType<SettingControler>().FirstOrDefault();
                if (setting == null) continue;
                canvas.setting = setting.gameObject;
                made.OfType<Button>().First(b => b.name == "btnSetting").onClick.AddListener(() => setting.gameObject.SetActive(true));
            }
            else if (c is SettingControler setting)
            {
                foreach (string text in new[] { "txtSetting", "txtLanguage", "txtSound" }) setting.transform.Find(text).gameObject.AddComponent<AutoTranslate>();
                foreach (string slider in new[] { "SliderSound", "SliderMusic" })
                {
                    var holder = new GameObject(slider);
                    holder.transform.SetParent(setting.transform, false);
                    Under(holder.transform, slider.Substring(6) + ":SettingSoundMusic", false);
                }
                setting.uiPoupMoreLanguage = Under(setting, "MoreLanguage:UIPopupMoreLanguage").GetComponent<UIPopupMoreLanguage>();
                Button more = Under(setting, "btnMoreLanguage:Button", false).GetComponent<Button>();
                more.onClick.AddListener(() => setting.uiPoupMoreLanguage.gameObject.SetActive(true));
            }
            else if (c is UIPopupMoreLanguage languages)
                for (int i = 0; i < languages.modelLanguage.Length; i++) languages.modelLanguage[i].language = (ModelLanguage.Language)i;
            else if (c is LoadData loader)
            {
                // The cupcake car stands two levels deep in the grid, as the level 8 tutorial step reads it.
                Transform machine = new GameObject("CupcakeMachine").transform;
                machine.SetParent(loader.grid.transform, false);
                loader.carCupcake.transform.SetParent(machine, false);
            }
            else if (c is TutorialMap tutorial)
            {
                foreach (GameObject step in tutorial.Tutorial) step.SetActive(false);
                new GameObject("hand").transform.SetParent(tutorial.Tutorial[6].transform, false);
                new GameObject("hand").transform.SetParent(tutorial.Tutorial[22].transform, false);
            }
        }
    }

    /// <summary>Builds the entry ("Name:Type1,Type2") under its owner without waking it, laid out as the tables do: hidden
    /// (a popup shown later), or shown with its owner.</summary>
    private static GameObject Under(Component owner, string entry, bool hidden = true)
    {
        List<Component> made = Engine.BuildScene("-" + entry);
        GameObject go = made[0].gameObject;
        go.transform.SetParent(owner.transform, false);
        Engine.PrefabBuilt(made);
        if (!hidden) go.SetActive(true);
        return go;
    }
}
