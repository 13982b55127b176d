/*
 * Round-trips bytes through FileWriter.fileWriter3Des and FileLoader.loadFile3Des in a fresh
 * temporary folder for each test instance; Dispose deletes that folder with everything in it. The
 * tests expect the bytes to come back equal yet differ on disk. A missing file and a file cut
 * short must both read as null, and writing into a folder that does not exist must return false.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Game.Tests.IRes
{
    /// <summary>
    /// Save files: written 3DES-encrypted by FileWriter and read back by FileLoader; a missing or
    /// damaged file reads as null, which the save code treats as "no save" or "broken save".
    /// </summary>
    public class FileLoaderTests : IDisposable
    {
        /// <summary>
        /// The Guid in the name gives every instance its own folder, so tests never find each
        /// other's files.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ires-fileloader-" + Guid.NewGuid().ToString("N"));

        public FileLoaderTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void SavedDataReadsBackAndIsNotStoredPlain()
        {
            string path = Path.Combine(m_dir, "file01.bytes");
            byte[] data = Encoding.Unicode.GetBytes("#USER_ID,5,#BGM,0.5,");

            Assert.True(FileWriter.fileWriter3Des(data, path));

            Assert.True(FileLoader.isFile(path));
            Assert.Equal(data, FileLoader.loadFile3Des(path));
            // The bytes on disk differ from the input, which shows the data is not written as is.
            Assert.NotEqual(data, File.ReadAllBytes(path));
        }

        [Fact]
        public void MissingOrDamagedFileReadsAsNull()
        {
            string path = Path.Combine(m_dir, "file1.bytes");
            Assert.Null(FileLoader.loadFile3Des(path));

            FileWriter.fileWriter3Des(new byte[40], path);
            byte[] saved = File.ReadAllBytes(path);
            // Dropping the last 3 bytes damages the saved file; the loader must answer null for it
            // rather than return data.
            File.WriteAllBytes(path, new ArraySegment<byte>(saved, 0, saved.Length - 3).ToArray());

            Assert.Null(FileLoader.loadFile3Des(path));
        }

        [Fact]
        public void WriteIntoAMissingFolderFails()
        {
            // The "no" subfolder is never created, so the write must report false.
            Assert.False(FileWriter.fileWriter3Des(new byte[4], Path.Combine(m_dir, "no", "file.bytes")));
        }
    }
}
