using System;
using System.IO;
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
            EngineHost.SetDataFolder(Path.Combine(Path.GetTempPath(), "menucore-save"));
            Directory.CreateDirectory(GameResourcesRoot.getRootPath());
            LocalSaveData.user_id = 4242;
            LocalSaveData.bgm_volume = 0.25f;
            LocalSaveData.save_file();

            LocalSaveData.user_id = 0;
            LocalSaveData.bgm_volume = 0.9f;
            Assert.True(LocalSaveData.load_file());

            Assert.True(File.Exists(GameResourcesRoot.SAVE_FILE_PATH));
            Assert.Equal(4242, LocalSaveData.user_id);
            Assert.Equal(0.25f, LocalSaveData.bgm_volume);
        }

        [Fact]
        public void TheHomeBaseTableLoadsFromTheShippedDataFile()
        {
            Host.Program.CopyData(Path.Combine(AppContext.BaseDirectory, "data"), GameResourcesRoot.getRootPath());
            FileLoader.clear();

            DataBaseHomeBase.create();

            Assert.Equal(1, DataBaseHomeBase.InfoNum());
            Assert.Equal("基地", DataBaseHomeBase.getInfo(0).Name);
        }

        [Fact]
        public void AnOptionPartsEffectsComeFromItsParameterText()
        {
            PrilaLio.GameConnectProt.option_part_base_param p = new PrilaLio.GameConnectProt.option_part_base_param();
            p.appli_item_id = 10000123;
            p.name = "テストパーツ";
            p.parameter_csv = "power,30,attach,3,unknown,5,defense,12";

            DataBaseOptionParts.createFromDB(new PrilaLio.GameConnectProt.option_part_base_param[] { p });
            OpObject op = OpObject.createObjectNoSave(10000123);

            Assert.Equal("テストパーツ", op.getName());
            Assert.Equal(12, op.getDefense());
            Assert.True(op.isAttachUnit() && op.isAttachShip());
            Assert.True(op.isPower());
        }
    }
}
