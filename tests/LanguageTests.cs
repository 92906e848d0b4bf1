/*
 * Checks WSMLangUIstr against two small MLG files in a private temp folder, where the third
 * GetUIString argument picks the section and the second the key. Lookups switch between the files
 * so that strings of one file never show up for the other, and a missing key or file gives an
 * empty string.
 */
using System;
using System.IO;
using WSBUtility;
using Xunit;

namespace WSBSystem.Tests
{
    public class LanguageTests : IDisposable
    {
        /// <summary>
        /// A unique folder per instance keeps runs apart; the trailing separator is needed because
        /// file paths are built by plain concatenation.
        /// </summary>
        private string m_Folder = Path.Combine(Path.GetTempPath(), "wsb-mlg-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public LanguageTests()
        {
            Directory.CreateDirectory(m_Folder);
            File.WriteAllText(m_Folder + "A.MLG", "[1]\n1=Hello\n[2]\n1=Hallo\n");
            File.WriteAllText(m_Folder + "B.MLG", "[1]\n1=World\n2=Sky\n[2]\n1=Welt\n");
        }

        public void Dispose()
        {
            // Removes the folder and both files after each test.
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void StringsFollowTheFileAndTheLanguageAskedFor()
        {
            WSMLangUIstr mlang = new WSMLangUIstr(m_Folder, new EnviObj());
            Assert.True(mlang.Initial());

            Assert.Equal("Hello", mlang.GetUIString("A.MLG", 1, 1));
            Assert.Equal("Hallo", mlang.GetUIString("A.MLG", 1, 2));
            Assert.Equal("Welt", mlang.GetUIString("B.MLG", 1, 2));
            Assert.Equal("World", mlang.GetUIString("B.MLG", 1, 1));
            Assert.Equal("Hello", mlang.GetUIString("A.MLG", 1, 1));
            // Key 2 exists only in section 1 of B.MLG, so section 2 has nothing and an empty
            // string comes back.
            Assert.Equal("", mlang.GetUIString("B.MLG", 2, 2));
            Assert.Equal("", mlang.GetUIString("Missing.MLG", 1, 1));
            // A.MLG must still answer after the lookups that found nothing.
            Assert.Equal("Hello", mlang.GetUIString("A.MLG", 1, 1));
        }
    }
}
