// The start's scenes "main", "player" and "vip": each object that a script finds or that an
// inspector field names, with buttons wired to the methods that Unity's scene would call. A button
// is named after the field that holds it, else after the method it calls.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class Scenes
    {
        /// <summary>
        /// Boot calls this before loading "main", so every builder is known by name before any
        /// scene is loaded.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene(DALTELIO_SceneName.main, BuildMain);
            Engine.RegisterScene(DALTELIO_SceneName.player, BuildPlayer);
            Engine.RegisterScene(DALTELIO_SceneName.vip, BuildVip);
        }

        /// <summary>
        /// With a null parent the object stays at the scene root. Otherwise SetParent with false
        /// keeps its local transform at the defaults.
        /// </summary>
        static GameObject Obj(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Puts RectTransform first in the component list, ahead of whatever the caller asks for.
        /// </summary>
        static GameObject Ui(string name, Transform parent, params Type[] components) =>
            Obj(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());

        /// <summary>
        /// Every image shows the shared blank sprite. Passing active as false builds it switched
        /// off.
        /// </summary>
        static Image Img(string name, Transform parent, bool active = true)
        {
            GameObject go = Ui(name, parent, typeof(Image));
            go.GetComponent<Image>().sprite = Placeholders.Sprite;
            go.SetActive(active);
            return go.GetComponent<Image>();
        }

        /// <summary>
        /// White text with the given alpha. An alpha of 0 keeps the text out of Screen until a
        /// script raises it.
        /// </summary>
        static Text Txt(string name, Transform parent, string text = "", float alpha = 1f)
        {
            var t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
            t.text = text;
            t.color = new Color(1, 1, 1, alpha);
            return t;
        }

        /// <summary>
        /// Every button also gets an Image. A null onClick adds no listener. Buttons built inactive
        /// stay out of the Buttons list until a script activates them.
        /// </summary>
        static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
        {
            GameObject go = Ui(name, parent, typeof(Image), typeof(Button));
            if (onClick != null)
                go.GetComponent<Button>().onClick.AddListener(onClick);
            go.SetActive(active);
            return go.GetComponent<Button>();
        }

        static void BuildMain()
        {
            // The camera sits at (0, 0.6, 2.2) and is turned 180° about y, so it looks along
            // negative z.
            GameObject cameraObject = Obj("Main Camera", null, typeof(Camera), typeof(DALTELIO_Camera));
            cameraObject.tag = "MainCamera";
            cameraObject.transform.position = new Vector3(0, 0.6f, 2.2f);
            cameraObject.transform.rotation = Quaternion.Euler(0, 180, 0);
            GameObject light = Obj("Directional Light", null);
            light.transform.rotation = Quaternion.Euler(50, -30, 0);
            Obj("SetSrc", null, typeof(AudioSource), typeof(SetSrc));

            // Placeholders.Build must have run before this, because every prefab field below reads
            // its results. Boot keeps that order.
            var root = Obj("GameRoot", null, typeof(GameRoot)).GetComponent<GameRoot>();
            root.light = light.transform;
            root.prefab_food = Placeholders.Food;
            root.prefab_touch = Placeholders.Touch;
            root.gameshadow_prefab = Placeholders.Shadow;
            GameObject[] d = Placeholders.Digits;
            // Digit d goes to field n<d>, taken from Digits[d].
            root.n0 = d[0]; root.n1 = d[1]; root.n2 = d[2]; root.n3 = d[3]; root.n4 = d[4];
            root.n5 = d[5]; root.n6 = d[6]; root.n7 = d[7]; root.n8 = d[8]; root.n9 = d[9];
            root.percent_prefab = Placeholders.Percent;
            root.Tips = Placeholders.Tips;
            root.prefab_失败标志 = Placeholders.FailureMarker;
            root.langan_Prefab = Placeholders.Railing;
            root.FireHydrant_noob = Placeholders.FireHydrantNoOb;
            root.cirtters = Placeholders.Critters;
            var w = Placeholders.Weather;
            // The keys here must be exactly those that Placeholders.Build fills.
            root.flash_prefab = w["flash"]; root.yezi_prefab = w["yezi"]; root.posion_prefab = w["poison"];
            root.snow_prefab = w["Weather_Snowing"]; root.energyField_prefab = w["EnergyField"];
            root.rain_prefab = w["Rain"]; root.star_prefab = w["Star_weather"];
            // Each obstacle goes into the GameRoot field named by its key, found by reflection.
            foreach (var ob in Placeholders.Obstacles)
                typeof(GameRoot).GetField(ob.Key).SetValue(root, ob.Value);

            // The canvas carries only a RectTransform. The main UI and the overlay pieces below
            // hang from it.
            Transform canvas = Ui("Canvas", null).transform;
            var ui = Ui("MainUIRoot", canvas, typeof(MainUIRoot)).GetComponent<MainUIRoot>();
            Transform u = ui.transform;
            ui.gameCamera = cameraObject;
            ui.title1 = Img("title1", u).transform;
            ui.title2 = Img("title2", u).transform;
            ui.titleChinese = Img("titleChinese", u).transform;
            // Sprites made here carry only a name and are not registered as resources.
            ui.taptoStartChinese = new Sprite { name = "tap_to_start_cn" };
            ui.Tap_to_start = Img("Tap_to_start", u).transform;
            ui.Tap_to_start.gameObject.AddComponent<UI_Animation_Tap_to_start>();
            ui.cur_level = Txt("cur_level", u);
            ui.next_level = Txt("next_level", u);
            ui.slider_parent = Ui("slider_parent", u).transform;
            // Starts inactive, so the slider and everything under it begin hidden.
            ui.slider_parent.gameObject.SetActive(false);
            ui.slider = Img("slider", ui.slider_parent).rectTransform;
            ui.socre = Ui("socre", u);
            ui.text_score = Txt("text_score", ui.socre.transform);
            ui.food = Ui("food", u);
            ui.text_food = Txt("text_food", ui.food.transform);
            Txt("Speed_Text", u).gameObject.AddComponent<Speed_Text>();
            Txt("Speed_die", u).gameObject.AddComponent<Speed_die>();
            Txt("Speed_pass", u).gameObject.AddComponent<Speed_pass>();
            Obj("ShowBannerAd", u, typeof(ShowBannerAd));

            // These five buttons start inactive and call GameRoot methods. The same lowSpeed and
            // skip objects are also handed to GameRoot just below.
            ui.cliclMask = Btn("cliclMask", u, root.Func_开始或者重玩, false).gameObject;
            ui.tap_to_rePlay = Img("tap_to_rePlay", u).transform;
            // The image exists but is fully transparent at start.
            ui.tap_to_rePlay.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            ui.view_map = Btn("view_map", u, root.Func_展示小地图, false).transform;
            ui.view_map.gameObject.AddComponent<ViewMapChangSp>().sp = new Sprite { name = "view_map_cn" };
            ui.saveMe = Btn("saveMe", u, root.Func_继续当前关卡, false).gameObject;
            ui.lowSpeed = Btn("lowSpeed", u, root.Func_点击lowSpeed, false).gameObject;
            ui.skip = Btn("skip", u, root.Func_点击Skip, false).gameObject;
            root.btn_lowSpeed = ui.lowSpeed;
            root.btn_skip = ui.skip;

            // The three menu groups that slide in on the start screen and after a failure.
            ui.image1 = Img("image1", Ui("panel1", u).transform).transform;
            // The music button carries an inactive "ban_music" image as its child, which the UI
            // can switch on.
            Button music = Btn("Func_点击背景音", ui.image1, ui.Func_点击背景音);
            ui.ban_music = Img("ban_music", music.transform, false).gameObject;
            Btn("Func_点击重置关卡", ui.image1, ui.Func_点击重置关卡);
            Btn("Func_点击分享", ui.image1, ui.Func_点击分享);
            ui.image2 = Img("image2", Ui("panel2", u).transform).transform;
            Button players = Btn("Func_进入角色切换", ui.image2, ui.Func_进入角色切换);
            // The red point sits inside the character-switch button and carries two scripts.
            ui.red_point = Img("red_point", players.transform).transform;
            ui.red_point.gameObject.AddComponent<Red_Point>();
            ui.red_point.gameObject.AddComponent<UI_Animation_Heart>();
            Btn("Func_评星", ui.image2, ui.Func_评星);
            Btn("Func_点击app", ui.image2, ui.Func_点击app);
            ui.image3 = Img("image3", Ui("panel3", u).transform).transform;
            Btn("Func_去广告", ui.image3, ui.Func_去广告);
            Btn("Func_点击fackbook", ui.image3, ui.Func_点击fackbook);
            Btn("Func_点击twitter", ui.image3, ui.Func_点击twitter);

            // The panel is scaled to zero, which makes Shown false for its yes and no buttons.
            // They stay off the screen line until a script scales the panel up.
            var reset = Img("resetPanel", u).gameObject.AddComponent<ResetPanel>();
            reset.transform.localScale = Vector3.zero;
            Transform panelRoot = Ui("root", reset.transform).transform;
            // These fields hold the buttons' Image components, not the Buttons themselves. The
            // clicks go to the panel's own methods.
            reset.yes = Btn("yes", panelRoot, reset.Click_Yes).GetComponent<Image>();
            reset.no = Btn("no", panelRoot, reset.Click_No).GetComponent<Image>();
            reset.word = Img("word", panelRoot);
            reset.yesSp = new Sprite { name = "yes_cn" };
            reset.noSp = new Sprite { name = "no_cn" };
            reset.wordSp = new Sprite { name = "word_cn" };
            ui.resetPanel = reset;

            // Outside the main UI: these stay while the mini map hides it.
            root.mini_map_mask = Btn("mini_map_mask", canvas, root.Func_退出小地图, false);
            // Fully transparent at start, so this text is left off the screen line until its alpha
            // rises.
            root.taptorun = Txt("taptorun", canvas, "Tap to run", 0).gameObject.AddComponent<TaoToRun>();
            // The image is transparent, and its TouchAndHold script gets an Animator added to the
            // same object.
            GameObject hold = Img("touchAndHold", canvas).gameObject;
            hold.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            root.touchAndHold = hold.AddComponent<TouchAndHold>();
            root.touchAndHold.animator = hold.AddComponent<Animator>();
            root.touchAndHoldChinese = Txt("touchAndHoldChinese", canvas, "按住加速", 0).gameObject.AddComponent<TouchAndHoldChinese>();
            GameObject finger = Ui("touchFinger", canvas, typeof(Animator));
            root.touchFinger = finger.AddComponent<TouchAndHoldFinger>();
            root.touchFinger.animator = finger.GetComponent<Animator>();
            // The finger holds two SpriteRenderer children, named blue and green, that its script
            // is handed.
            root.touchFinger.spriteRendererBlue = Obj("blue", finger.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            root.touchFinger.spriteRendererGreen = Obj("green", finger.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            // Finger and Tap carry the tags "finger" and "tap". TapChinese carries no tag.
            Ui("Finger", canvas, typeof(Help_Finger)).tag = "finger";
            Ui("Tap", canvas, typeof(Help_Finger)).tag = "tap";
            Ui("TapChinese", canvas, typeof(Help_Finger));
            // The hint's Start_Animation targets the Tap_to_start image built above.
            Img("hint", canvas).gameObject.AddComponent<Start_Animation>().target = ui.Tap_to_start;
        }

        /// <summary>
        /// The character screen gets its own camera and no canvas object, and slots hang directly
        /// from ChangePlayer.
        /// </summary>
        static void BuildPlayer()
        {
            Obj("PlayerCamera", null, typeof(Camera));
            var change = Ui("ChangePlayer", null, typeof(ChangePlayer)).GetComponent<ChangePlayer>();
            Transform t = change.transform;
            // Slot i is built for PlayerType i, from index 0 to 27.
            change.items = new DALTELIO_Item[28];
            for (int i = 0; i < change.items.Length; i++)
                change.items[i] = Slot(t, (PlayerType)i);
            change.exit = Btn("exit", t, change.Func_点击Exit).transform;
            Btn("Func_点击vip", t, change.Func_点击vip);
            // Scaled to zero at start, like resetPanel, so it is hidden until a script scales it
            // up.
            Img("CantBuyPanel", t).gameObject.AddComponent<CantBuyPanel>().transform.localScale = Vector3.zero;
        }

        /// <summary>A character slot with the children that DALTELIO_Item.Awake finds.</summary>
        static DALTELIO_Item Slot(Transform parent, PlayerType type)
        {
            // Each slot is named after its PlayerType, which is also the parent name Labelled uses
            // to tell the slots' children apart.
            GameObject slot = Ui(type.ToString(), parent);
            Transform s = slot.transform;
            Img("head_frame", s);
            Img("tick", s);
            GameObject gift = Obj("gift", s, typeof(MeshRenderer));
            Obj("问号", gift.transform, typeof(MeshRenderer));
            Img("gray_gift", s);
            Img("Diamond", s);
            // A button with no listener. Any click handling has to come from elsewhere.
            Btn("Button", s, null);
            Txt("Text", s);
            Placeholders.AnimalFigure(slot, "Animal");
            Txt("Name", s);
            // Added after all the children are built, so they already exist when the item starts.
            var item = slot.AddComponent<DALTELIO_Item>();
            item.type = type;
            // Only Owl, Chicken, Dog, Turtle and Rat get the flag, the vip button and the ads
            // button.
            if (type == PlayerType.Owl || type == PlayerType.Chicken || type == PlayerType.Dog || type == PlayerType.Turtle || type == PlayerType.Rat)
            {
                Img("flag", s);
                // Goes through ChangePlayerVip because Slot is not given the ChangePlayer
                // instance.
                Btn("Btn_vip", s, ChangePlayerVip);
                Button ads = Btn("Btn_ads", s, item.Func_看N次广告解锁角色);
                // This child is also named "Text", which is why Labelled needs extra rounds to
                // tell it apart from the slot's own "Text".
                Txt("Text", ads.transform);
                Txt("Text1", ads.transform);
            }
            return item;
        }

        /// <summary>
        /// Reads ChangePlayer.Instance at click time, not when the slot is built.
        /// </summary>
        static void ChangePlayerVip() => ChangePlayer.Instance.Func_点击vip();

        static void BuildVip()
        {
            // Builds the vip screen: two platform sprites, five images and seven buttons, all
            // directly under VipRoot.
            var vip = Ui("VipRoot", null, typeof(VipRoot)).GetComponent<VipRoot>();
            Transform v = vip.transform;
            vip.sprite_ios = new Sprite { name = "ios" };
            vip.sprite_andorid = new Sprite { name = "android" };
            vip.mask = Img("mask", v);
            vip.buy_mask = Img("buy_mask", v);
            vip.item1 = Img("item1", v);
            vip.item2 = Img("item2", v);
            vip.item3 = Img("item3", v);
            // The start field holds the button's Image. Its click goes to Func_点击Start.
            vip.start = Btn("start", v, vip.Func_点击Start).GetComponent<Image>();
            Btn("Func_点击Month", v, vip.Func_点击Month);
            Btn("Func_点击Year", v, vip.Func_点击Year);
            Btn("Func_恢复购买", v, vip.Func_恢复购买);
            Btn("Func_显示用户协议", v, vip.Func_显示用户协议);
            Btn("Func_显示私隐政策", v, vip.Func_显示私隐政策);
            Btn("Func_点击退出", v, vip.Func_点击退出);
            vip.arr = new Transform[3];
            for (int i = 0; i < vip.arr.Length; i++)
            {
                // The three figures are named vipAnimal1 to vipAnimal3. Each holds an animated
                // "model" child and fills vip.arr in that order.
                GameObject animal = Ui("vipAnimal" + (i + 1), v, typeof(VipAnimal));
                Placeholders.AnimalFigure(animal, "model");
                vip.arr[i] = animal.transform;
            }
        }
    }
}
