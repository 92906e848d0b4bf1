/*
 * Round-trips values through the setting-file methods of WCProject on a temporary current project:
 * key/value pairs within one section, a whole list written and read as one object, and a read from
 * a file that was never written.
 */
using System.Collections.Generic;
using Xunit;

namespace WSBSystem.Tests
{
    [Collection("WSSystem")]
    public class ProjectSettingTests
    {
        [Fact]
        public void SettingFilesReadBackWhatWasWritten()
        {
            // TestProject makes a temp folder the current project and deletes it on Dispose.
            using (new TestProject(TestSystem.Create()))
            {
                WCProject project = WSSystem.GetSystem().GetCurrProject();
                project.SetSettingValue("test.setting", "Main", "First", "1");
                project.SetSettingValue("test.setting", "Main", "Second", "two");

                string first, second, never;
                project.GetSettingValue("test.setting", "Main", "First", out first);
                project.GetSettingValue("test.setting", "Main", "Second", out second);
                // A key never written reads back as null.
                project.GetSettingValue("test.setting", "Main", "Never", out never);
                Assert.Equal("1", first);
                Assert.Equal("two", second);
                Assert.Null(never);

                List<string> written = new List<string> { "Tel", "Fax" };
                List<string> read = new List<string>();
                Assert.True(project.SetSettingValue("columns.setting", written));
                // The list is written as one value and read back with equal contents in the same
                // order.
                Assert.True(project.GetSettingValue("columns.setting", ref read));
                Assert.Equal(written, read);

                object kept = "kept";
                // A file that does not exist gives false and leaves the ref argument as it was.
                Assert.False(project.GetSettingValue("never.setting", ref kept));
                Assert.Equal("kept", kept);
            }
        }
    }
}
