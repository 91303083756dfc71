/*
 * Checks that Profile reads, updates and adds INI values in a temporary ver.ini. The file has two
 * sections that both hold AppVerCode, so the test also shows that writes to one section leave the
 * other alone.
 */
using System.IO;
using FenvoVel;
using Xunit;

namespace QuanoDex.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void IniValuesAreWrittenAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string ini = dir + "\\ver.ini";
            File.WriteAllText(Path.Combine(dir, "ver.ini"), "[VERSION]\nAppVerCode=14\nAppVerName=1.1.4\n[OTHER]\nAppVerCode=3\n");

            Assert.Equal(14, Profile.ReadIntValue("VERSION", "AppVerCode", ini));
            // A key that is not in the section reads back as an empty string, not null.
            Assert.Equal("", Profile.ReadStringValue("VERSION", "Missing", ini));

            // These three writes change an existing key, add a key to an existing section, and add
            // a whole new section.
            Profile.WriteIntValue("VERSION", "AppVerCode", 15, ini);
            Profile.WriteStringValue("VERSION", "UpgradeVerName", "2.0", ini);
            Profile.WriteStringValue("NEW", "Key", "v", ini);

            Assert.Equal(15, Profile.ReadIntValue("VERSION", "AppVerCode", ini));
            Assert.Equal("2.0", Profile.ReadStringValue("VERSION", "UpgradeVerName", ini));
            // AppVerName was never written, so it must survive the rewrite of its section. OTHER's
            // AppVerCode must stay 3 even though VERSION's became 15.
            Assert.Equal("1.1.4", Profile.ReadStringValue("VERSION", "AppVerName", ini));
            Assert.Equal(3, Profile.ReadIntValue("OTHER", "AppVerCode", ini));
            Assert.Equal("v", Profile.ReadStringValue("NEW", "Key", ini));
        }
    }
}
