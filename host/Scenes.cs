using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes the code loads, each built as the object its root holds: the scene's manager
    /// script. The first scene (FIRST) holds the V2 frame loop (IResSceneManager with its
    /// font manager), the title (TitleSceneManager_V3) and the singletons they look up. The title
    /// gets the objects its serialized fields name, blank ones (no art), with the buttons it finds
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
            Register<QuestInformationSceneManager_V3>("QuestInformationScene_V3", "QuestInformationSceneManager");
            Register<QuestStartManager_V3>("QuestStartScene_V3");
            Register<LoginBonusSceneManager_V3>("LoginBonusScene_V3");
            Register<ModeSelectSceneManager_V3>("ModeSelectScene_V3");
            Register<OptionSceneManager_V3>("OptionScene_V3");
            Register<PresentBoxSceneManager_V3>("PresentBoxScene_V3", "PresentBoxSceneManager");
            Register<DevelopmentSceneManager_V3>("DevelopmentScene_V3", "DevelopmentSceneManager");
            Register<EditSceneManager_V3>("EditScene_V3", "EditSceneManager_V3");
            Register<JunkSceneManager_V3>("JunkScene_V3", "JunkSceneManager");
            Register<ReStrengthenSceneManager_V3>("ReStrengthenScene_V3", "ReStrengthenSceneManager");
            Register<ResultManager_V3>("ResultScene_V3");
            Register<BattleSceneV3>("BattleScene_V3");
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
        /// materials IResSpriteManager loads from Resources, blank ones (no art ships).
        /// </summary>
        public static void BuildV2()
        {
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

        private static void BuildFirst()
        {
            BuildV2();
            new GameObject("NetworkSetting").AddComponent<NetworkSetting>();
            new GameObject("NetworkManager_V3").AddComponent<NetworkManager_V3>();
            new GameObject("SoundManager_V3").AddComponent<SoundManager_V3>();

            GameObject title = new GameObject(FIRST);
            title.SetActive(false);
            TitleSceneManager_V3 manager = title.AddComponent<TitleSceneManager_V3>();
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

        private static GameObject Field(Component component, string name)
        {
            return (GameObject)component.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component);
        }

        private static void AddButton(GameObject parent, string name)
        {
            GameObject button = new GameObject(name);
            button.transform.SetParent(parent.transform);
            button.AddComponent<Button>();
        }
    }
}
