/*
 * Tests clsINI against setupVS.ini from the test output folder. A save keeps changed, added and
 * untouched keys, lookups ignore case, absent keys or sections give "", and a missing file throws
 * FileNotFoundException.
 */
using System;
using System.IO;
using GestgareVS;
using Xunit;

namespace GestgareVS.Tests
{
    public class clsINITests
    {
        [Fact]
        public void SaveSettings_KeepsChangedNewAndUntouchedKeys()
        {
            // Works on a uniquely named temp copy so the shared file stays unchanged; finally
            // deletes it even when an assertion fails.
            string sPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setupVS.ini"), sPath);
            try
            {
                clsINI ini = new clsINI(sPath);
                ini.AddSetting("IMPOSTAZIONI", "PATH_GEST_GARE", @"C:\Gare");
                ini.AddSetting("IMPOSTAZIONI", "CHIAVE_NUOVA", "1;2;0");
                ini.SaveSettings();

                // Reading the saved file back with a fresh instance shows what reached the disk,
                // not just memory.
                clsINI iniLetto = new clsINI(sPath);
                Assert.Equal(@"C:\Gare", iniLetto.GetSetting("IMPOSTAZIONI", "PATH_GEST_GARE"));
                Assert.Equal("1;2;0", iniLetto.GetSetting("IMPOSTAZIONI", "CHIAVE_NUOVA"));
                Assert.Equal("Microsoft.Jet.OLEDB.4.0", iniLetto.GetSetting("IMPOSTAZIONI", "PROVIDER"));
                // Lower-case section and key names must still match the stored entries.
                Assert.Equal("4", iniLetto.GetSetting("impostazioni", "lingua"));
                Assert.Equal("", iniLetto.GetSetting("IMPOSTAZIONI", "TEST_DATA"));
            }
            finally
            {
                File.Delete(sPath);
            }
        }

        [Fact]
        public void GetSetting_AbsentKeyOrSection_GivesEmpty()
        {
            clsINI ini = new clsINI(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setupVS.ini"));
            Assert.Equal("", ini.GetSetting("IMPOSTAZIONI", "NON_ESISTE"));
            Assert.Equal("", ini.GetSetting("NON_ESISTE", "PROVIDER"));
        }

        [Fact]
        public void MissingFile_ThrowsFileNotFound()
        {
            Assert.Throws<FileNotFoundException>(() => new clsINI(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini")));
        }
    }
}
