// The start's placeholder assets: blank stand-ins for the game's art, with the components, tags,
// layers, child names and colliders that the game's code uses. They belong to no scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Builds the prefabs and assets once and registers the ones loaded from Resources.</summary>
    public static class Placeholders
    {
        /// <summary>
        /// Layer given to every tile's "ground" child. Program.Boot registers this number under the
        /// name "ground", and Program.Tile's raycast builds its mask from that name, so the number
        /// and the registration must stay in step.
        /// </summary>
        public const int GroundLayer = 20;
        /// <summary>
        /// Layer of the tap marker's "timescale" child. Boot registers names only for layers 0, 5
        /// and GroundLayer, so this layer has a number but no registered name.
        /// </summary>
        public const int TimeScaleLayer = 13;

        /// <summary>
        /// Build turns each name into a half-second AudioClip, registered as a resource under that
        /// same name.
        /// </summary>
        public static readonly string[] Sounds =
        {
            "菜单点击声音", "按钮点击", "地图块掉落", "吃钻石", "倒计时", "失败", "跳跃", "转向", "过关", "角色过存盘点",
            "打开礼盒", "动物1", "动物2", "动物3", "数字碎开", "撞到障碍", "动物掉落", "动物失败倒下", "终点相遇", "彩虹出现",
            "植物冒出", "木头滚动", "云朵掉落", "警告", "竖起", "火箭发射", "车杆落下", "气球", "小卡片", "左脚步声", "右脚步声",
        };

        /// <summary>
        /// Build registers these as 60-second clips, so a playing track lasts far longer than any
        /// sound effect.
        /// </summary>
        public static readonly string[] Music = { "背景音", "慢速背景音乐" };

        /// <summary>
        /// Build turns each name into a bare object carrying only a ParticleSystem, and registers
        /// that object's GameObject under the name.
        /// </summary>
        public static readonly string[] Effects =
        {
            "菜单粒子", "M_3D_PickItem_03", "M_3D_Hit_02", "ring_touch", "FireWork2", "PAR_BalloonBurstCrftA_0000",
            "PAR_CBurstA_0000", "gift_explossion", "smoke", "WFXMR_BImpact", "percent_explossion", "hearts", "Rainbow",
            "ArcaneMuzzleBig", "FireMuzzleBig", "FrostMuzzleBig", "LifeMuzzleBig", "LightMuzzleBig", "StormMuzzleBig",
            "WaterMuzzleBig", "ui_flash", "RunSmoke", "bg_Speed",
        };

        /// <summary>Resource names of the animals, in PlayerType order (Cat to Penguin).</summary>
        public static readonly string[] Animals =
        {
            "Cat", "Dog", "Owl", "Rat", "Turtle", "Chicken", "Cube-Animal-Bear", "Cube-Animal-Cat", "Cube-Animal-Cow",
            "Cube-Animal-Dog", "Cube-Animal-Fox", "Cube-Animal-Goat", "Cube-Animal-Goral", "Cube-Animal-Hippopotamus",
            "Cube-Animal-Koala", "Cube-Animal-Lion", "Cube-Animal-Monkey", "Cube-Animal-Orangutan", "Cube-Animal-Panda",
            "Cube-Animal-Pig", "Cube-Animal-Rabbit", "Cube-Animal-Raccoon", "Cube-Animal-Rhino", "Cube-Animal-sheep",
            "Cube-Animal-Sloth", "Cube-Animal-Tiger", "Cube-Animal-Turtle", "Cube-Animal-Wolf", "Penguin",
        };

        /// <summary>
        /// A girl gets only a meeting figure, registered under "Player2/Girl/" plus the name. No
        /// runner is built for her.
        /// </summary>
        public static readonly string[] Girls = { "BlackhairPrefab", "RedhairPrefab", "YellowGirlPrefab" };

        // Prefabs that the scenes' inspector fields name.
        public static DALTELIO_Food Food;
        public static Cir_Touch Touch;
        public static GameShadow Shadow;
        /// <summary>
        /// Build fills ten empty objects named "0" to "9", so the index equals the digit. BuildMain
        /// copies them one by one into GameRoot's fields n0 to n9.
        /// </summary>
        public static GameObject[] Digits;
        public static GameObject Percent;
        public static GameObject Tips;
        public static GameObject FailureMarker;
        public static GameObject FireHydrantNoOb;
        public static Langan Railing;
        public static ParticleSystem[] Critters;
        /// <summary>
        /// Build clears this and then adds seven entries. Scenes.BuildMain reads each entry by its
        /// literal key, so renaming a key here makes scene building throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, WeatherFollowPlayer> Weather = new Dictionary<string, WeatherFollowPlayer>();
        /// <summary>
        /// Each key is also a GameRoot field name. BuildMain sets that field by reflection, so a
        /// key with no public field of that name gets a null FieldInfo, and the SetValue call on it
        /// then fails.
        /// </summary>
        public static Dictionary<string, Game_Obstacle> Obstacles = new Dictionary<string, Game_Obstacle>();
        /// <summary>
        /// One blank sprite that every placeholder Image shares: Diamonds here and every Img built
        /// by Scenes.
        /// </summary>
        public static Sprite Sprite;

        /// <summary>
        /// One controller shared by every runner, every meeting figure and every AnimalFigure. Its
        /// nine clips have fixed lengths, such as Run at 0.667 s and Idle1 at 2 s.
        /// </summary>
        static RuntimeAnimatorController animalClips;

        /// <summary>
        /// Clearing the two dictionaries first means a repeated Boot starts them empty. The other
        /// fields are simply overwritten. The blank sprite and the controller are made before
        /// anything that hands them out.
        /// </summary>
        public static void Build()
        {
            Weather.Clear();
            Obstacles.Clear();
            using (Engine.Assets())
            {
                // Made first, because Diamonds() below and every Img in Scenes assign it.
                Sprite = new Sprite { name = "blank" };
                // Must exist before BuildAnimals runs, since every runner and meeting figure gets
                // this same controller.
                animalClips = new RuntimeAnimatorController(
                    new AnimationClip("Run", 0.667f), new AnimationClip("Run_Jump", 1f), new AnimationClip("Jump", 1f),
                    new AnimationClip("Rolling", 1.2f), new AnimationClip("Success", 1.5f), new AnimationClip("Idle1", 2f),
                    new AnimationClip("Idle2", 2f), new AnimationClip("Die", 1f), new AnimationClip("Talk", 1f));

                foreach (string s in Sounds)
                    Engine.RegisterResource(s, new AudioClip(s, 0.5f));
                foreach (string s in Music)
                    Engine.RegisterResource(s, new AudioClip(s, 60f));
                foreach (string s in Effects)
                    Engine.RegisterResource(s, Effect(s).gameObject);
                // These three resources are bare: one empty object, the UI pickup from Diamonds(),
                // and a material carrying only a name.
                Engine.RegisterResource("小精灵", new GameObject("小精灵"));
                Engine.RegisterResource("Diamonds", Diamonds());
                Engine.RegisterResource("wenhao", new Material { name = "wenhao" });

                BuildPieces();
                BuildAnimals();

                // The diamond pickup is tagged "food" and gets a 0.4-unit trigger cube at its
                // centre, so it detects touches without blocking.
                Food = Make("Diamond", typeof(DALTELIO_Food)).GetComponent<DALTELIO_Food>();
                Food.tag = "food";
                Box(Food.gameObject, Vector3.zero, Vector3.one * 0.4f, true);
                Touch = TouchMarker();
                Shadow = Make("GameShadow", typeof(GameShadow), typeof(SpriteRenderer)).GetComponent<GameShadow>();
                // Index i gets an object named i.ToString(). For example, Digits[7] is named "7".
                Digits = new GameObject[10];
                for (int i = 0; i < 10; i++)
                    Digits[i] = new GameObject(i.ToString());
                Percent = new GameObject("%");
                Tips = new GameObject("Tips");
                FailureMarker = new GameObject("FailureMarker");
                FireHydrantNoOb = new GameObject("FireHydrant_noob");
                Railing = Make("Langan", typeof(Langan)).GetComponent<Langan>();
                // These three particle systems are kept only in this field and are not registered
                // as resources. BuildMain hands them to GameRoot.cirtters.
                Critters = new[] { Effect("Butterfly"), Effect("Bird"), Effect("Bee") };
                // The seven weather names double as keys of Weather. BuildMain looks up exactly
                // these keys.
                foreach (string w in new[] { "flash", "yezi", "poison", "Weather_Snowing", "EnergyField", "Rain", "Star_weather" })
                    Weather[w] = Make(w, typeof(WeatherFollowPlayer)).GetComponent<WeatherFollowPlayer>();
                BuildObstacles();
            }
        }

        /// <summary>
        /// Passes the component types straight to the GameObject constructor, which adds one
        /// component of each type.
        /// </summary>
        static GameObject Make(string name, params Type[] components) => new GameObject(name, components);

        /// <summary>
        /// Adds a new BoxCollider on every call, so calling it twice on one object leaves two
        /// colliders.
        /// </summary>
        public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            var box = go.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// SetParent with worldPositionStays false keeps the child's local transform at its
        /// defaults, so it sits at the parent's origin.
        /// </summary>
        public static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// Used both for the registered effects and for the three critters.
        /// </summary>
        static ParticleSystem Effect(string name) => Make(name, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

        /// <summary>
        /// A UI object (it has a RectTransform) with an Image showing the blank sprite and a
        /// Food_Touch component. It is registered as "Diamonds".
        /// </summary>
        static GameObject Diamonds()
        {
            GameObject go = Make("Diamonds", typeof(RectTransform), typeof(Image), typeof(Food_Touch));
            go.GetComponent<Image>().sprite = Sprite;
            return go;
        }

        /// <summary>Tiles: a MonoPiece with its ground collider on a child. A gap's collider is a
        /// trigger, so it answers the downward ray but holds nothing up.</summary>
        static void BuildPieces()
        {
            // Builds one tile prefab for each value of PieceType, in enum order.
            foreach (PieceType type in Enum.GetValues(typeof(PieceType)))
            {
                GameObject piece = Make(type.ToString(), typeof(MonoPiece));
                // The ground box's depth along z: start is 3, end is 0.5, and every other type is
                // 1. So the start tile's box is 1×1×3.
                float length = type == PieceType.start ? 3f : type == PieceType.end ? 0.5f : 1f;
                GameObject ground = Child(piece, "ground");
                ground.tag = "ground";
                ground.layer = GroundLayer;
                Box(ground, Vector3.zero, new Vector3(1, 1, length), type == PieceType.empty);
                if (type == PieceType.start)
                {
                    Child(piece, "关卡箭头");
                    GameObject area = Child(piece, "start");
                    area.tag = "start";
                    // Centred one unit up and two tall, this trigger spans y 0 to 2 over the start
                    // tile's full length of 3.
                    Box(area, new Vector3(0, 1, 0), new Vector3(1, 2, 3), true);
                    Child(area, "Box011");
                }
                if (type == PieceType.row_cuboid || type == PieceType.col_cuboid)
                {
                    // Both children start inactive, so the cuboid tiles begin with them hidden.
                    Child(piece, "Hit1").SetActive(false);
                    Child(piece, "Hit2").SetActive(false);
                }
                if (type == PieceType.cir)
                    Child(piece, "water", typeof(Ps_Water));

                // Empty and start tiles are registered once, under the bare enum name, and skip
                // the numbered names below.
                if (type == PieceType.empty || type == PieceType.start)
                {
                    Engine.RegisterResource(type.ToString(), piece);
                    continue;
                }
                // Every other tile is registered under 28 names that all point to the same object.
                // For example, cir is registered as "1/cir" through "28/cir".
                for (int index = 1; index <= 28; index++)
                    Engine.RegisterResource($"{index}/{type}", piece);
            }
        }

        /// <summary>The tap marker: four circles, the "touch" trigger at its centre and the
        /// "timescale" collider on layer 13 that the level 1 lesson looks for.</summary>
        static Cir_Touch TouchMarker()
        {
            GameObject root = Make("Cir_Touch", typeof(Cir_Touch));
            GameObject cir = Child(root, "cir");
            // Each pass builds cir/cirN/cir, and only the innermost object gets a SpriteRenderer.
            // This makes four circles for N from 1 to 4.
            for (int i = 1; i <= 4; i++)
                Child(Child(cir, "cir" + i), "cir", typeof(SpriteRenderer));
            GameObject touch = Child(root, "touch");
            touch.tag = "touch";
            // Centred at 0.3 with a height of 0.6, this trigger spans y 0 to 0.6 above the marker.
            Box(touch, new Vector3(0, 0.3f, 0), new Vector3(0.2f, 0.6f, 0.2f), true);
            GameObject timescale = Child(root, "timescale");
            timescale.tag = "timescale";
            timescale.layer = TimeScaleLayer;
            // A flat trigger, 0.3×0.1×0.3, centred on the marker's origin.
            Box(timescale, Vector3.zero, new Vector3(0.3f, 0.1f, 0.3f), true);
            return root.GetComponent<Cir_Touch>();
        }

        /// <summary>Animals of Player/ (the runner) and Player2/ (the one met at a level's end).</summary>
        static void BuildAnimals()
        {
            // The index is cast straight to PlayerType, so the order of Animals has to follow the
            // enum's order.
            for (int i = 0; i < Animals.Length; i++)
            {
                var type = (PlayerType)i;
                GameObject player = Make(Animals[i], typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(DALTELIO_Player));
                player.GetComponent<DALTELIO_Player>().type = type;
                var box = player.GetComponent<BoxCollider>();
                box.center = new Vector3(0, 0.5f, 0);
                // A centre of 0.5 with a height of 1 puts the box from the feet (y 0) up to y 1.
                box.size = new Vector3(0.3f, 1f, 0.3f);
                player.GetComponent<Animator>().runtimeAnimatorController = animalClips;
                // This test reads the PlayerType name, not the resource name. So it depends on how
                // the enum spells its cube animals, not on the "Cube-Animal-" strings.
                if (type.ToString().StartsWith("cube_"))
                    player.tag = "cube_animal";
                Engine.RegisterResource("Player/" + Animals[i], player);

                // Picks the meeting kind. Owl, Chicken and penguin get their own kinds, enum names
                // starting with "cube_" get cube, and all the rest get animal. For example, Cat
                // maps to animal.
                Player2Type kind = type == PlayerType.Owl ? Player2Type.owl
                    : type == PlayerType.Chicken ? Player2Type.chiken
                    : type == PlayerType.penguin ? Player2Type.penigem
                    : type.ToString().StartsWith("cube_") ? Player2Type.cube : Player2Type.animal;
                // Registered under the same name as the runner but as a separate object, built by
                // Meeting.
                Engine.RegisterResource("Player2/" + Animals[i], Meeting(Animals[i], kind));
            }
            foreach (string girl in Girls)
                Engine.RegisterResource("Player2/Girl/" + girl, Meeting(girl, Player2Type.girl));
        }

        /// <summary>
        /// A meeting figure: tagged "player2", sharing the animal controller, with a script-less
        /// shadow child. It has no collider and no Rigidbody.
        /// </summary>
        static GameObject Meeting(string name, Player2Type kind)
        {
            GameObject go = Make(name, typeof(Animator), typeof(Player_2));
            go.tag = "player2";
            go.GetComponent<Animator>().runtimeAnimatorController = animalClips;
            go.GetComponent<Player_2>().type = kind;
            Child(go, "GameShadow_noscript");
            return go;
        }

        /// <summary>
        /// Public, so Scenes can put an animated figure into the character slots and the vip
        /// screen.
        /// </summary>
        public static GameObject AnimalFigure(GameObject parent, string name)
        {
            GameObject go = Child(parent, name, typeof(Animator));
            go.GetComponent<Animator>().runtimeAnimatorController = animalClips;
            return go;
        }

        /// <summary>Obstacles: the moving part is the child "GameObject", whose "ob" collider stands
        /// on the tile.</summary>
        static void BuildObstacles()
        {
            // Maps each obstacle name to the component added to its root. The keys also become
            // GameRoot field names through Obstacles.
            var kinds = new Dictionary<string, Type>
            {
                ["bar1"] = typeof(Obstacle_Static), ["bar2"] = typeof(Obstacle_Static), ["bar3_static"] = typeof(Obstacle_Static),
                ["box1"] = typeof(Obstacle_Static), ["box2"] = typeof(Obstacle_Static), ["fence"] = typeof(Obstacle_Static),
                ["firehydrant"] = typeof(Obstacle_Static), ["shuiguan"] = typeof(Obstacle_Static), ["target"] = typeof(Obstacle_Static),
                ["trafficCone"] = typeof(Obstacle_Static), ["tree1_static"] = typeof(Obstacle_Static),
                ["tree2_static"] = typeof(Obstacle_Static), ["wood_static"] = typeof(Obstacle_Static),
                ["crystal_1"] = typeof(Obstacle_2), ["crystal_2"] = typeof(Obstacle_2),
                ["grass"] = typeof(Obstacle_1), ["mogu"] = typeof(Obstacle_1), ["tree1"] = typeof(Obstacle_1), ["tree2"] = typeof(Obstacle_1),
                ["c1"] = typeof(Obstacle_3), ["c2"] = typeof(Obstacle_3), ["c3"] = typeof(Obstacle_3), ["c4"] = typeof(Obstacle_3),
                ["rocket"] = typeof(Obstacle_4), ["bar3"] = typeof(Obstacle_5), ["bar4"] = typeof(Obstacle_5),
                ["oildrum"] = typeof(Obstacle_7), ["wood"] = typeof(Obstacle_7),
                ["grass_nora"] = typeof(Obstacle_6), ["mogu_nora"] = typeof(Obstacle_6),
                ["tree1_nora"] = typeof(Obstacle_6), ["tree2_nora"] = typeof(Obstacle_6),
            };
            foreach (var kind in kinds)
            {
                GameObject root = Make(kind.Key);
                GameObject part = Child(root, "GameObject");
                part.tag = "ob";
                // The obstacle's solid collider is centred at 0.65 with a height of 0.3, so it
                // spans y 0.5 to 0.8. It is one unit wide.
                Box(part, new Vector3(0, 0.65f, 0), new Vector3(1f, 0.3f, 0.3f), false);
                // Only Obstacle_3 and Obstacle_5 roots get a shadow child, and only Obstacle_5
                // gets a "gan" child under its moving part.
                if (kind.Value == typeof(Obstacle_3) || kind.Value == typeof(Obstacle_5))
                    Child(root, "GameShadow_noscript");
                if (kind.Value == typeof(Obstacle_5))
                    Child(part, "gan");
                if (kind.Key == "wood")
                    Child(part, "Wood");
                if (kind.Key == "oildrum")
                    Child(part, "Oil");
                // The component is added after all its children exist, so the children are already
                // in place when it starts. It is stored as Game_Obstacle, which every listed type
                // must derive from for this cast to succeed.
                Obstacles[kind.Key] = (Game_Obstacle)root.AddComponent(kind.Value);
            }
        }
    }
}
