using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes the code loads, each built as the object its root holds: the scene's manager
    /// script. The first scene (FIRST) holds the V2 frame loop (IResSceneManager with its
    /// font manager), the title (TitleSceneManager_V3) and the singletons they look up. The title
    /// gets the objects its serialized fields name, blank ones, with the buttons it finds
    /// by name.
    /// </summary>
    public static class Scenes
    {
        public const string FIRST = TitleSceneManager_V3.LOAD_LEVEL_NAME;

        public static void Register()
        {
            EngineHost.RegisterScene(FIRST, BuildFirst);
            Register<HomeSceneManager_V3>("HomeScene_V3");
            Register<ListSceneManager_V3>("ListScene_V3", "ListSceneManager");
            EngineHost.RegisterScene("StepUpScene_V3", () =>
            {
                // the arousal screen is a tab of the step-up scene
                new GameObject("StepUpSceneManager").AddComponent<StepUpSceneManager_V3>();
                new GameObject("ArousalSceneManager").AddComponent<ArousalSceneManager_V3>();
            });
            Register<AreaSelectSceneManager_V3>("AreaSelectScene_V3");
            Register<QuestSelectSceneManager_V3>("QuestSelectScene_V3");
            EngineHost.RegisterScene("QuestInformationScene_V3", () =>
            {
                // the quest's information holds the party screen (its serialized editSceneManager)
                QuestInformationSceneManager_V3 manager = new GameObject("QuestInformationSceneManager").AddComponent<QuestInformationSceneManager_V3>();
                Set(manager, "editSceneManager", new GameObject("EditSceneManager_V3").AddComponent<EditSceneManager_V3>());
            });
            Register<QuestStartManager_V3>("QuestStartScene_V3");
            Register<LoginBonusSceneManager_V3>("LoginBonusScene_V3");
            Register<ModeSelectSceneManager_V3>("ModeSelectScene_V3");
            Register<OptionSceneManager_V3>("OptionScene_V3");
            Register<PresentBoxSceneManager_V3>("PresentBoxScene_V3", "PresentBoxSceneManager");
            Register<DevelopmentSceneManager_V3>("DevelopmentScene_V3", "DevelopmentSceneManager");
            Register<EditSceneManager_V3>("EditScene_V3", "EditSceneManager_V3");
            Register<JunkSceneManager_V3>("JunkScene_V3", "JunkSceneManager");
            EngineHost.RegisterScene("ReStrengthenScene_V3", () =>
            {
                // the exchange's data (DataHolder) that the scene's scripts look up
                new GameObject("ReStrengthenSceneManager").AddComponent<ReStrengthenSceneManager_V3>();
                new GameObject("DataHolder").AddComponent<DataHolder>();
            });
            Register<ResultManager_V3>("ResultScene_V3");
            EngineHost.RegisterScene("BattleScene_V3", BuildBattleV3);
            Register<Battle_main>("Version3_Battle_main");
            Register<ProtocolTest_V3>("ProtocolTest");
            RegisterEventPrefabs();
        }

        /// <summary>
        /// The prefabs of the event screens that the quest result opens (random, progressive and
        /// building events), each a root holding the screen's script that the manager looks up.
        /// </summary>
        private static void RegisterEventPrefabs()
        {
            EngineHost.AddPrefab("Prefabs/Random/RandomEventScene", typeof(RandomEventScene));
            EngineHost.AddPrefab("Prefabs/Random/RandomEventInfoScene", typeof(RandomEventInfoScene));
            EngineHost.AddPrefab("Prefabs/Progressive/ProgressiveEventScene", typeof(ProgressiveEventScene));
            EngineHost.AddPrefab("Prefabs/Building/BuildingEventScene", typeof(ALVEDEX.Scene.Building.BuildingEventScene));
        }

        /// <summary>The scene's root: its manager, named as the code finds it (root), else after the scene.</summary>
        private static void Register<T>(string name, string root = null) where T : Component
        {
            EngineHost.RegisterScene(name, () => new GameObject(root ?? name).AddComponent<T>());
        }

        /// <summary>
        /// The V2 frame loop of the first scene: IResSceneManager with its font manager, and the
        /// materials IResSpriteManager loads from Resources, blank ones, and blank animations.
        /// </summary>
        public static void BuildV2()
        {
            BlankAnimations.Add();
            foreach (string m in new[] { "NormalMaterial", "ReverseMaterial", "NoDepthMaterial", "AddMaterial", "TextNormal", "TextReverse", "TextNoDepth" })
            {
                EngineHost.AddResource("FrameWork/" + m, new Material((Material)null));
            }
            GameObject root = new GameObject("IResSceneManager");
            root.AddComponent<IResSceneManager>();

            // The font manager takes its two text components before it wakes.
            GameObject font = new GameObject("IResUnityFontManager");
            font.SetActive(false);
            IResUnityFontManager fontManager = font.AddComponent<IResUnityFontManager>();
            fontManager.guitext = font.AddComponent<GUIText>();
            fontManager.guitext2 = font.AddComponent<GUIText>();
            font.SetActive(true);
        }

        /// <summary>
        /// The V3 battle's scene: the battle is an IRes screen, run by the scene's own V2 frame loop.
        /// </summary>
        public static void BuildBattleV3()
        {
            BuildV2();
            new GameObject("BattleScene_V3").AddComponent<BattleSceneV3>();
        }

        private static void BuildFirst()
        {
            BuildV2();
            new GameObject("NetworkSetting").AddComponent<NetworkSetting>();
            new GameObject("NetworkManager_V3").AddComponent<NetworkManager_V3>();
            new GameObject("SoundManager_V3").AddComponent<SoundManager_V3>();

            // The connection doors of the V3 screens; they keep themselves across loads.
            GameObject doors = new GameObject("ConnectCanvas_V3");
            doors.SetActive(false);
            ConnectCanvas_V3 canvas = doors.AddComponent<ConnectCanvas_V3>();
            Fill(canvas, 1);
            Field<Animator>(canvas, "knob").gameObject.AddComponent<Image>();
            // SetDoorImage gives index 1 the left door's texture and index 0 the right one's.
            Set(canvas, "doorImages", new RawImage[] { DoorImage(canvas, "rightDoor", "RightDoorImage"), DoorImage(canvas, "leftDoor", "LeftDoorImage") });
            doors.SetActive(true);

            // The debug panel keeps itself across loads, so it is a root of its own.
            GameObject debug = new GameObject("Debug_V3");
            debug.SetActive(false);
            Fill(debug.AddComponent<Debug_V3>(), 1);

            GameObject title = new GameObject(FIRST);
            title.SetActive(false);
            TitleSceneManager_V3 manager = title.AddComponent<TitleSceneManager_V3>();
            Set(manager, "debug", debug.GetComponent<Debug_V3>());
            debug.SetActive(true);
            Fill(manager, 2);
            AddButton(Field(manager, "versionButtonPanelObj"), "Version3Button");
            AddButton(Field(manager, "versionButtonPanelObj"), "Version2Button");
            AddButton(Field(manager, "touchButtonPanelObj"), "Text");
            title.SetActive(true);
        }

        /// <summary>
        /// What the engine's deserialization does for a scene object: every empty serialized field
        /// of an object type gets an object, a blank child named after the field (with the
        /// component the field asks for, filled the same way down to the given depth).
        /// </summary>
        private static void Fill(Component component, int depth)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if ((!field.IsPublic && field.GetCustomAttributes(typeof(SerializeField), true).Length == 0)
                    || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.GetValue(component) != null)
                {
                    continue;
                }
                GameObject child = new GameObject(field.Name);
                child.transform.SetParent(component.transform);
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(component, child);
                }
                else if (field.FieldType == typeof(Transform))
                {
                    field.SetValue(component, child.transform);
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                {
                    Component value = child.AddComponent(field.FieldType);
                    field.SetValue(component, value);
                    if (depth > 1)
                    {
                        Fill(value, depth - 1);
                    }
                }
            }
        }

        /// <summary>A door's image, a child of the door in the canvas, as the prefab holds it.</summary>
        private static RawImage DoorImage(ConnectCanvas_V3 canvas, string door, string name)
        {
            GameObject image = new GameObject(name);
            image.transform.SetParent(Field<ConnectDoor_V3>(canvas, door).transform);
            return image.AddComponent<RawImage>();
        }

        private static GameObject Field(Component component, string name)
        {
            return Field<GameObject>(component, name);
        }

        private static T Field<T>(Component component, string name)
        {
            return (T)component.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component);
        }

        private static void Set(Component component, string name, object value)
        {
            component.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
        }

        private static void AddButton(GameObject parent, string name)
        {
            GameObject button = new GameObject(name);
            button.transform.SetParent(parent.transform);
            button.AddComponent<Button>();
        }
    }
}
