/*
 * Writes SystemRegKey values and reads them back under the product root in HKEY_CURRENT_USER,
 * starting from a deleted key so values from earlier runs cannot leak in.
 */
using Microsoft.Win32;
using WSBGlobal;
using Xunit;

namespace WSBSystem.Tests
{
    public class RegistryTests
    {
        [Fact]
        public void LastProjectAndLogLevelAreReadBack()
        {
            // false makes the delete quiet when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(WSProduct.GetProductRegisterRoot(), false);
            Assert.Null(SystemRegKey.GetLastProject());

            Assert.True(SystemRegKey.WriteLevel(3));
            Assert.True(SystemRegKey.WriteLastProject("/data/cards/"));
            // The second write replaces the first, so 4 is read back.
            Assert.True(SystemRegKey.WriteLevel(4));

            Assert.Equal("/data/cards/", SystemRegKey.GetLastProject());
            Assert.Equal(4UL, SystemRegKey.GetLogLevel());
        }

        [Fact]
        public void ALogLevelThatIsNotAStringIsDeleted()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(WSProduct.GetProductRegisterRoot()))
                key.SetValue("LogLevel", 2, RegistryValueKind.DWord);

            // GetLogLevel is expected to answer 0 and remove the value.
            Assert.Equal(0UL, SystemRegKey.GetLogLevel());

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(WSProduct.GetProductRegisterRoot()))
                Assert.Null(key.GetValue("LogLevel"));
        }
    }
}
