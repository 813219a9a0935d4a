/*
 * Checks that InitIni creates the ini file with default values on first start. A later
 * Initialization keeps values written in between, including new sections and values that contain
 * '='. A missing key reads as an empty string.
 */
using System.IO;
using Main.Initialization;
using Xunit;

namespace Tests
{
    public class IniTests
    {
        [Fact]
        public void FirstStartCreatesTheIniWithDefaultsAndKeepsWrittenValues()
        {
            string dir = Path.Combine(Path.GetTempPath(), "initest" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // A fresh temporary folder makes this a first start: the file does not exist yet, so
            // Initialization must create it.
            InitIni.iniPath = Path.Combine(dir, "config.ini");

            InitIni.Initialization();

            Assert.True(File.Exists(InitIni.iniPath));
            Assert.Equal("0", InitIni.GetIniValue("ECR_INFO", "STORE_ID"));
            Assert.Equal("ENGLISH", InitIni.GetIniValue("form", "language"));

            InitIni.SetIniValue("ECR_INFO", "STORE_ID", "3");
            InitIni.SetIniValue("NEW_SECTION", "KEY", "a=b");
            // Running Initialization again must not overwrite STORE_ID with its default of "0".
            InitIni.Initialization();

            Assert.Equal("3", InitIni.GetIniValue("ECR_INFO", "STORE_ID"));
            Assert.Equal("a=b", InitIni.GetIniValue("NEW_SECTION", "KEY"));
            Assert.Equal("", InitIni.GetIniValue("NEW_SECTION", "MISSING"));
        }
    }
}
