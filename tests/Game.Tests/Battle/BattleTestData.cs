using System;
using System.IO;
using System.Text;
using UnityEngine;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Battle
{
    /// <summary>
    /// A small battle's data: one melee attack (attack_param2.bytes) and two units of the master,
    /// placed on the 30-pixel grid of the battle data.
    /// </summary>
    internal static class BattleTestData
    {
        public const int MELEE_ATTACK = 901;
        public const long WEAK_UNIT = 30000901;
        public const long STRONG_UNIT = 30000902;
        private static CharacterSkill s_addedSkill;

        /// <summary>
        /// Resets the engine, starts the V2 frame loop as the host does (Host.Scenes.BuildV2) and
        /// writes the attack table; the unit master gets the two units.
        /// </summary>
        public static void Setup()
        {
            EngineHost.Reset();
            EngineHost.SetScreenSize(IResSceneManager.WINDOW_WIDTH, IResSceneManager.WINDOW_HEIGHT);
            // the engine's reset leaves the game's statics: a menu effect that an earlier run left
            // unfinished would hold the touch input locked for good
            IResInput.m_keyLockList.Clear();
            EngineHost.RegisterScene("Battle", Host.Scenes.BuildV2);
            EngineHost.LoadFirstScene("Battle");
            EngineHost.RunFrames(1);
            string db = Path.Combine(GameResourcesRoot.getRootPath(), GameResourcesRoot.DATA_BASE_PATH);
            Directory.CreateDirectory(db);
            // a lunge every 20 frames within 40 pixels; one hit
            File.WriteAllText(Path.Combine(db, "attack_param2.bytes"),
                "id,type,time,pos,length,speed,fire,bullet,hit,se,hit_num,back\n" +
                MELEE_ATTACK + ",1,20,1,40,0,0,0,0,0,1,0\n", Encoding.UTF8);
            // an earlier run may have read the sample's attack table: read this one
            FileLoader.clear();
            // the skill master always holds entry 0 (no skill)
            if (CharacterSkill.m_skillList.Count == 0)
            {
                s_addedSkill = new CharacterSkill();
                CharacterSkill.m_skillList.Add(s_addedSkill);
            }
            DataBaseUnit.m_unitInfoList.RemoveAll(v => v.ID == WEAK_UNIT || v.ID == STRONG_UNIT);
            DataBaseUnit.m_unitInfoList.Add(unit(WEAK_UNIT, 300, 60, 40));
            DataBaseUnit.m_unitInfoList.Add(unit(STRONG_UNIT, 6000, 900, 400));
            DataBaseUnit.m_unitInfoList.Sort((a, b) => a.ID.CompareTo(b.ID));
        }

        public static void Teardown()
        {
            DataBaseUnit.m_unitInfoList.RemoveAll(v => v.ID == WEAK_UNIT || v.ID == STRONG_UNIT);
            File.Delete(Path.Combine(GameResourcesRoot.getRootPath(), GameResourcesRoot.DATA_BASE_PATH, "attack_param2.bytes"));
            FileLoader.clear();
            if (s_addedSkill != null)
            {
                CharacterSkill.m_skillList.Remove(s_addedSkill);
                s_addedSkill = null;
            }
            EngineHost.Reset();
        }

        private static DataBaseUnit.UnitInfo unit(long id, int hp, short power, short defense)
        {
            DataBaseUnit.UnitInfo info = new DataBaseUnit.UnitInfo();
            info.m_id = id;
            info.m_name = "test" + id;
            info.m_rarity = 1;
            info.m_hp = hp;
            info.m_weaponPower = power;
            info.m_defense = defense;
            info.m_response = 20;
            info.m_weaponHit = 80;
            info.m_weapon_range = 1;
            info.m_weaponCategory = 2;
            info.m_weapon_effect = MELEE_ATTACK;
            info.m_speed = 2;
            return info;
        }

        /// <summary>
        /// Puts the battle on MenuScene's stack, taps the mission briefing (it waits for a tap
        /// before the battle starts) and runs frames until done holds, 150 seconds at most.
        /// </summary>
        public static void Run(MenuScene.MenuSubScene battle, Func<bool> done)
        {
            MenuScene.m_instance.clearAddScene(battle);
            EngineHost.RunFrames(30);
            EngineHost.Tap(360, 240);
            for (int frame = 0; frame < 60 * 150 && !done(); frame++)
            {
                EngineHost.RunFrames(1);
            }
        }

        public static stage_info_base_param stage(short continues)
        {
            stage_info_base_param s = new stage_info_base_param();
            s.id = "1";
            s.location = 2;
            s.continue_limit_num = continues;
            return s;
        }
    }
}
