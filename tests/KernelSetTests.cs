/*
 * Tests WSKernelSet, which keeps one name and two region lists for each charset. FeedFromKernel
 * fills it from the kernel and the language file; the other tests call SetRegIDbyCharSetID
 * directly with bad region and charset IDs to see what is kept and what is dropped.
 */
using System;
using PPMlang;
using WSBGlobal;
using WSBKernel;
using WSBUtility;
using Xunit;

namespace WSBSystem.Tests
{
    public class KernelSetTests
    {
        /// <summary>
        /// Fresh for each test, so LangCount counts only what that test added.
        /// </summary>
        private WSKernelSet m_KernSet = new WSKernelSet();

        /// <summary>
        /// What WSSystem.Initial does: every charset the kernel offers, its regions for automatic
        /// and manual recognition, and its name from WSBLANGUAGE.MLG.
        /// </summary>
        private void FeedFromKernel()
        {
            EnviObj enviObj = new EnviObj();
            WSKernel kernel = new WSKernel(enviObj);
            WSMLangUIstr mlang = new WSMLangUIstr(new WSProduct(enviObj).GetPath(ProductFolderID.PF_LANGUAGE), enviObj);
            Assert.True(mlang.Initial());
            // Fixed 255-entry buffers are filled by the kernel; entries that
            // CheckRowCharsetIDValidate turns into 0 are skipped below.
            ushort[] csu = new ushort[255];
            WSKernel.GetAllCharSet(csu);
            foreach (ushort id in csu)
            {
                WRECOG_CharSet cs = WSKernel.CheckRowCharsetIDValidate(id);
                if (cs == 0)
                    continue;
                ushort[] reg = new ushort[255];
                ushort[] tReg = new ushort[255];
                // true fills the automatic-recognition list and false the manual one; both are
                // then passed together to SetRegIDbyCharSetID.
                kernel.GetRegionByCharSetID(id, reg, true);
                kernel.GetRegionByCharSetID(id, tReg, false);
                // The display name is found by the enum member's name in the language file and
                // read in English.
                string name = mlang.GetUIString("WSBLANGUAGE.MLG",
                    (int)MLG_WSBLANGUAGE.GetIDByString(cs.ToString()), (uint)WCUI_CharSet.WCUI_ENGLISH);
                m_KernSet.SetRegIDbyCharSetID(id, name, reg, tReg);
            }
        }

        [Fact]
        public void KernelLanguagesKeepTheirRegionsWithoutZeros()
        {
            FeedFromKernel();

            // LangCount is expected to equal the number of values Enum.GetValues reports for
            // WRECOG_CharSet.
            Assert.Equal(Enum.GetValues(typeof(WRECOG_CharSet)).Length, m_KernSet.LangCount);
            Assert.Equal(WRECOG_CharSet.WCSET_CJK_Minimum, m_KernSet.GetLangID(1));
            Assert.Equal("CJK", m_KernSet[1].Name);
            Assert.Equal(new[] { WRECOG_CharSet.WCSET_TRAD_CHINESE, WRECOG_CharSet.WCSET_SIMP_CHINESE, WRECOG_CharSet.WCSET_JAPANESE },
                m_KernSet.GetRegion(WRECOG_CharSet.WCSET_CJK_Minimum, true));
            // The manual list is expected to hold the automatic one plus English, in this order.
            Assert.Equal(new[] { WRECOG_CharSet.WCSET_TRAD_CHINESE, WRECOG_CharSet.WCSET_SIMP_CHINESE, WRECOG_CharSet.WCSET_JAPANESE, WRECOG_CharSet.WCSET_ENGLISH },
                m_KernSet.GetRegion(WRECOG_CharSet.WCSET_CJK_Minimum, false));
            // 0 is no charset, and GetRegion answers it with null.
            Assert.Null(m_KernSet.GetRegion(0, true));
            // An index equal to LangCount is past the end; GetLangID gives 0 and the indexer gives
            // null instead of throwing.
            Assert.Equal((WRECOG_CharSet)0, m_KernSet.GetLangID(m_KernSet.LangCount));
            Assert.Null(m_KernSet[m_KernSet.LangCount]);
        }

        [Fact]
        public void InvalidRegionIdsAreLeftOut()
        {
            // The asserts expect 4 and 5 to come back as ENGLISH and EUROPEAN in order, while 0
            // and 999 are dropped from both lists.
            m_KernSet.SetRegIDbyCharSetID((ushort)WRECOG_CharSet.WCSET_RC_Minimum_Default, "Latin",
                new ushort[] { 4, 0, 999, 5 }, new ushort[] { 0, 4 });

            Assert.Equal(new[] { WRECOG_CharSet.WCSET_ENGLISH, WRECOG_CharSet.WCSET_EUROPEAN },
                m_KernSet.GetRegion(WRECOG_CharSet.WCSET_RC_Minimum_Default, true));
            Assert.Equal(new[] { WRECOG_CharSet.WCSET_ENGLISH },
                m_KernSet.GetRegion(WRECOG_CharSet.WCSET_RC_Minimum_Default, false));
        }

        [Fact]
        public void AnInvalidCharsetIsKeptWithoutRegionsOrName()
        {
            // 999 is no valid charset: the entry is still added (LangCount 1), but its ID reads 0,
            // its name null and it has no regions.
            m_KernSet.SetRegIDbyCharSetID(999, "Nothing", new ushort[] { 4 }, new ushort[] { 4 });

            Assert.Equal(1, m_KernSet.LangCount);
            Assert.Equal((WRECOG_CharSet)0, m_KernSet.GetLangID(0));
            Assert.Null(m_KernSet[0].Name);
            Assert.Null(m_KernSet.GetRegion(0, true));
        }
    }
}
