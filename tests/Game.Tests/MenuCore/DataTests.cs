/*
 * Tests that the settings save and the master tables round-trip through the data folder. Values
 * written by LocalSaveData come back from its file, and hand-built binary tables load through
 * DataBaseItem and DataBaseAbilityText. Option part effects are read from a parameter text. Each
 * table test writes its file under GameResourcesRoot's root path and clears FileLoader before
 * loading it.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuCore
{
    /// <summary>
    /// The game's data: the settings save of the data folder, and the master tables.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void SettingsAreWrittenToTheDataFolderAndReadBack()
        {
            // The folder name is fixed, so every run reuses the same save folder.
            EngineHost.SetDataFolder(Path.Combine(Path.GetTempPath(), "menucore-save"));
            // Creates the folder that getRootPath returns before save_file writes into it.
            Directory.CreateDirectory(GameResourcesRoot.getRootPath());
            LocalSaveData.user_id = 4242;
            LocalSaveData.bgm_volume = 0.25f;
            // the chosen home base and operator
            LocalSaveData.setHomebase(2);
            LocalSaveData.setOperator(3);
            LocalSaveData.save_file();

            // Every value is changed before load_file, so each assert below can pass only if the
            // load restored it.
            LocalSaveData.user_id = 0;
            LocalSaveData.bgm_volume = 0.9f;
            LocalSaveData.setHomebase(1);
            LocalSaveData.setOperator(0);
            Assert.True(LocalSaveData.load_file());

            Assert.True(File.Exists(GameResourcesRoot.SAVE_FILE_PATH2));
            Assert.Equal(4242, LocalSaveData.user_id);
            Assert.Equal(0.25f, LocalSaveData.bgm_volume);
            Assert.Equal(2, LocalSaveData.getHomebase());
            Assert.Equal(3, LocalSaveData.getOperator());
            // back to the defaults that the other tests find
            LocalSaveData.setHomebase(1);
            LocalSaveData.setOperator(0);
        }

        [Fact]
        public void ATableFileOfTheDataFolderLoadsRecordByRecord()
        {
            // Record count and size, then the records: id, name (40 bytes), description (90),
            // trade flag, price.
            byte[] file = new byte[8 + 2 * 139];
            // Header: record count 2 at offset 0, record size 139 at offset 4. The size is 4 (id)
            // + 40 (name) + 90 (description) + 1 (trade flag) + 4 (price) = 139, which is why the
            // price sits at offset 135.
            BitConverter.GetBytes(2).CopyTo(file, 0);
            BitConverter.GetBytes(139).CopyTo(file, 4);
            for (int i = 0; i < 2; i++)
            {
                // Records follow the 8-byte header. Record 1 starts at 8 + 139 = 147, so its price
                // is at 282.
                int off = 8 + i * 139;
                BitConverter.GetBytes(80001000 + i).CopyTo(file, off);
                // "アイテム1" is 5 UTF-16 characters, or 10 bytes, so it fits the 40-byte name and the
                // rest stays zero.
                Encoding.Unicode.GetBytes("アイテム" + i).CopyTo(file, off + 4);
                // Record 1 gets 500 * 2 = 1000, the price asserted below. The description and
                // trade flag are left zero.
                BitConverter.GetBytes(500 * (i + 1)).CopyTo(file, off + 135);
            }
            string name = GameResourcesRoot.DATA_BASE_PATH + "menucore_item.bytes";
            Directory.CreateDirectory(Path.GetDirectoryName(GameResourcesRoot.getRootPath() + name));
            File.WriteAllBytes(GameResourcesRoot.getRootPath() + name, file);
            // Clears FileLoader's state before create reads the file just written.
            FileLoader.clear();

            DataBaseItem.ItemInfo[] items = DataBaseItem.create(name);

            Assert.Equal(2, items.Length);
            Assert.Equal(80001001, items[1].ID);
            Assert.Equal("アイテム1", items[1].Name);
            Assert.Equal(1000, items[1].DisaposalPrice);
            // A table file that does not exist gives null, not an empty array.
            Assert.Null(DataBaseItem.create(GameResourcesRoot.DATA_BASE_PATH + "none.bytes"));
        }

        [Fact]
        public void AnAbilityTextFileReadsItsLastRecordToTheEnd()
        {
            // Record count, then each record: number, byte length, UTF-16 text.
            byte[] first = Encoding.Unicode.GetBytes("攻撃力上昇");
            byte[] last = Encoding.Unicode.GetBytes("防御力上昇");
            // Each string is 5 characters, or 10 bytes, so the file is 4 + 8 + 10 + 8 + 10 = 40
            // bytes. The last text fills bytes 30 to 39 and ends exactly at the end of the file.
            byte[] file = new byte[4 + 8 + first.Length + 8 + last.Length];
            BitConverter.GetBytes(2).CopyTo(file, 0);
            BitConverter.GetBytes(1).CopyTo(file, 4);
            BitConverter.GetBytes(first.Length).CopyTo(file, 8);
            first.CopyTo(file, 12);
            BitConverter.GetBytes(2).CopyTo(file, 12 + first.Length);
            BitConverter.GetBytes(last.Length).CopyTo(file, 16 + first.Length);
            last.CopyTo(file, 20 + first.Length);
            string name = GameResourcesRoot.DATA_BASE_PATH + "menucore_ability_text.bytes";
            Directory.CreateDirectory(Path.GetDirectoryName(GameResourcesRoot.getRootPath() + name));
            File.WriteAllBytes(GameResourcesRoot.getRootPath() + name, file);
            FileLoader.clear();

            DataBaseAbilityText.TextInfo[] texts = DataBaseAbilityText.create(name);

            Assert.Equal(new[] { "攻撃力上昇", "防御力上昇" }, Array.ConvertAll(texts, t => t.Sentence));
        }

        [Fact]
        public void AnOptionPartsEffectsComeFromItsParameterText()
        {
            PrilaLio.GameConnectProt.option_part_base_param p = new PrilaLio.GameConnectProt.option_part_base_param();
            p.appli_item_id = 10000123;
            p.name = "テストパーツ";
            // Name/value pairs. The unknown pair sits between known ones, so defense 12 after it
            // shows that parsing goes on past it. The test expects attach value 3 to set both the
            // unit and the ship flag.
            p.parameter_csv = "power,30,attach,3,unknown,5,defense,12";

            DataBaseOptionParts.createFromDB(new PrilaLio.GameConnectProt.option_part_base_param[] { p });
            // Looks the part up by the appli_item_id registered just above.
            OpObject op = OpObject.createObjectNoSave(10000123);

            Assert.Equal("テストパーツ", op.getName());
            Assert.Equal(12, op.getDefense());
            Assert.True(op.isAttachUnit() && op.isAttachShip());
            Assert.True(op.isPower());
        }
    }
}
