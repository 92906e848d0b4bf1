/*
 * Tests SyncFuncSetting and its five per-application settings: what each target supports, how
 * conflict rules are indexed, what Clone and Update copy, and how setting and sync-map file names
 * depend on the current system and project. The save test sends the settings through
 * WSSystem.Uninitial and reads them back with a new SyncFuncSetting.Initial; that test and the
 * map-file test use a temporary project from TestProject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WSBKernel;
using Xunit;

namespace WSBSystem.Tests
{
    /// <summary>
    /// SettingFileNameNeedsASystem sets the global system to null, so these tests must not run
    /// beside other classes that use it.
    /// </summary>
    [Collection("WSSystem")]
    public class SyncSettingTests
    {
        /// <summary>
        /// Fresh for each test, so edits made in one test never carry over into another.
        /// </summary>
        private SyncFuncSetting m_Settings = new SyncFuncSetting();

        [Fact]
        public void EachTargetDeclaresWhatItSupports()
        {
            // GetByIdx is expected to give Google, Outlook, WCXF, Image and Text for indexes 0 to
            // 4.
            Assert.Equal(new[] { APPID.Google, APPID.Outlook, APPID.WCXF, APPID.Image, APPID.Text },
                Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i => m_Settings.GetByIdx(i).AppID));

            OutlookSetting outlook = m_Settings.OutlookSetting;
            Assert.True(outlook.IsSupportFunc(SNSupportFunc.SF_SYNC) && outlook.IsSupportFunc(SNSupportFunc.SF_IMPORT));
            Assert.True(outlook.IsEnableOpt(SNOpt.OP_SEL_OL_FOLDER));
            // Outlook offers folder selection but no account ID.
            Assert.False(outlook.IsEnableOpt(SNOpt.OP_ID));
            Assert.True(outlook.IsConfliteSupport(SNConfilteRule.CR_BYDATE));
            // Outlook targets business cards by default and cannot target scans at all.
            Assert.Equal(WCLabelID.WCL_BCARD, outlook.CurrTargetLabel);
            Assert.False(outlook.IsSupportTargetLabel(WCLabelID.WCL_SCAN));

            GoogleSetting google = m_Settings.GoogleSetting;
            Assert.True(google.IsSupportFunc(SNSupportFunc.SF_SYNC));
            // Google syncs but cannot export.
            Assert.False(google.IsSupportFunc(SNSupportFunc.SF_EXPORT));
            Assert.True(google.IsEnableOpt(SNOpt.OP_ID) && google.IsEnableOpt(SNOpt.OP_PW));

            WCXFSetting wcxf = m_Settings.WCXFSetting;
            Assert.False(wcxf.IsSupportFunc(SNSupportFunc.SF_SYNC));
            Assert.True(wcxf.IsEnableOpt(SNOpt.OP_ISIMPORTCATEINFO));
            // WCXF does not support CR_WCWIN, although the conflict index below still yields it.
            Assert.False(wcxf.IsConfliteSupport(SNConfilteRule.CR_WCWIN));
            Assert.Equal(WCLabelID.WCL_SCAN, wcxf.CurrTargetLabel);

            ImageSetting image = m_Settings.ImageSetting;
            Assert.False(image.IsEnableOpt(SNOpt.OP_ISIMPORTCATEINFO));
            Assert.Equal(WCLabelID.WCL_BCARD, image.CurrTargetLabel);

            TextSetting text = m_Settings.TextSetting;
            Assert.True(text.IsSupportFunc(SNSupportFunc.SF_EXPORT));
            Assert.False(text.IsSupportFunc(SNSupportFunc.SF_IMPORT));
            // Text offers no options, but it can target both scans and business cards.
            Assert.False(text.IsOptionable);
            Assert.True(text.IsSupportTargetLabel(WCLabelID.WCL_SCAN) && text.IsSupportTargetLabel(WCLabelID.WCL_BCARD));
            Assert.Equal(WCLabelID.WCL_SCAN, text.CurrTargetLabel);
        }

        [Fact]
        public void ConflictRulesAreIndexedByValue()
        {
            AppSetting wcxf = m_Settings.WCXFSetting;

            // GetConfilteByIdx maps indexes 0 to 2 to the rules in value order, even a rule that
            // WCXF does not support; index 3 throws IndexOutOfRangeException instead of returning
            // a default.
            Assert.Equal(3, wcxf.ConfilteRuleCount);
            Assert.Equal(SNConfilteRule.CR_APPWIN, wcxf.GetConfilteByIdx(0));
            Assert.Equal(SNConfilteRule.CR_WCWIN, wcxf.GetConfilteByIdx(1));
            Assert.Equal(SNConfilteRule.CR_BYDATE, wcxf.GetConfilteByIdx(2));
            Assert.Throws<IndexOutOfRangeException>(() => wcxf.GetConfilteByIdx(3));
        }

        [Fact]
        public void CloneIsAPlainSettingSharingTheCapabilityLists()
        {
            OutlookSetting outlook = m_Settings.OutlookSetting;
            outlook.ID = "me";
            outlook.OLFolderName = "Contacts";

            // Clone gives a plain AppSetting, not an OutlookSetting, that keeps the AppID, the
            // user values and the Outlook folder name.
            AppSetting clone = outlook.Clone();
            // The label added to the clone shows up in the original, so the capability lists are
            // shared, not copied.
            clone.GetSupportLabels().Add(WCLabelID.WCL_SCAN);

            Assert.IsType<AppSetting>(clone);
            Assert.Equal(APPID.Outlook, clone.AppID);
            Assert.Equal("me", clone.ID);
            Assert.Equal("Contacts", clone.OLFolderName);
            Assert.True(clone.IsSupportFunc(SNSupportFunc.SF_SYNC));
            Assert.True(outlook.IsSupportTargetLabel(WCLabelID.WCL_SCAN));
        }

        [Fact]
        public void UpdateCopiesOnlyTheUserValues()
        {
            GoogleSetting google = m_Settings.GoogleSetting;
            TextSetting edited = m_Settings.TextSetting;
            edited.ID = "someone@example.com";
            edited.Password = "pw";
            edited.CurrConfilteRule = SNConfilteRule.CR_BYDATE;
            edited.IsCheckDuplicate = true;
            edited.IsKeepCategoryInfo = false;

            // Update from a TextSetting copies ID, password, conflict rule and both flags, but
            // Google keeps its AppID, name, options and its own target label, where Text would
            // have WCL_SCAN.
            google.Update(edited);

            Assert.Equal("someone@example.com", google.ID);
            Assert.Equal("pw", google.Password);
            Assert.Equal(SNConfilteRule.CR_BYDATE, google.CurrConfilteRule);
            Assert.True(google.IsCheckDuplicate);
            Assert.False(google.IsKeepCategoryInfo);
            Assert.Equal(APPID.Google, google.AppID);
            Assert.Equal("Google", google.ShortName);
            Assert.True(google.IsOptionable);
            Assert.Equal(WCLabelID.WCL_BCARD, google.CurrTargetLabel);
        }

        [Fact]
        public void SettingFileNameNeedsASystem()
        {
            WSSystem none = null;
            // With no system set, SettingFileName is an empty string.
            WSSystem.SetSystem(ref none);
            Assert.Equal("", m_Settings.OutlookSetting.SettingFileName);

            TestSystem.Create();
            // Once a system exists, the name is the target's name followed by Sync.Setting.
            Assert.Equal("OutlookSync.Setting", m_Settings.OutlookSetting.SettingFileName);
            Assert.Equal("WCXFSync.Setting", m_Settings.WCXFSetting.SettingFileName);
        }

        [Fact]
        public void UninitialSavesWhatInitialReadsBackThroughTheProject()
        {
            using (TestProject project = new TestProject(TestSystem.Create()))
            {
                OutlookSetting outlook = m_Settings.OutlookSetting;
                outlook.ID = "me";
                outlook.OLStoreID = "store";
                outlook.OLEntryID = "entry";
                outlook.OLFolderName = "Contacts";
                outlook.IsCheckDuplicate = true;
                outlook.CurrConfilteRule = SNConfilteRule.CR_BYDATE;
                m_Settings.GoogleSetting.ID = "someone@example.com";
                m_Settings.GoogleSetting.IsKeepCategoryInfo = false;
                // the system shuts down with no scanner, as after a scanner start that failed
                WSSystem system = WSSystem.GetSystem();
                // Swaps this test's settings into the system, so that Uninitial saves them into
                // the project.
                TestSystem.Set(system, "m_SyncSetting", m_Settings);
                system.Uninitial();

                SyncFuncSetting read = new SyncFuncSetting();
                // A new object has only the project files to read its values from.
                read.Initial();

                Assert.Equal("me", read.OutlookSetting.ID);
                Assert.Equal("store", read.OutlookSetting.OLStoreID);
                Assert.Equal("entry", read.OutlookSetting.OLEntryID);
                Assert.Equal("Contacts", read.OutlookSetting.OLFolderName);
                Assert.True(read.OutlookSetting.IsCheckDuplicate);
                Assert.Equal(SNConfilteRule.CR_BYDATE, read.OutlookSetting.CurrConfilteRule);
                Assert.Equal("someone@example.com", read.GoogleSetting.ID);
                Assert.False(read.GoogleSetting.IsKeepCategoryInfo);

                // Google's map file lies in the project's setting folder and is named from the
                // account ID, with "@" written as "__".
                string map = read.GoogleSetting.SyncMapFile;
                Assert.StartsWith(project.Project.GetPath(WCProject.ProjectFolderID.WCP_SETTING), map);
                Assert.Contains("someone__example.com", map);
                Assert.DoesNotContain("@", map);
            }
        }

        [Fact]
        public void OutlookMapFileIsNamedOnceAFolderIsChosenAndStaysInTheSettingFolder()
        {
            using (TestProject project = new TestProject(TestSystem.Create()))
            {
                OutlookSetting outlook = m_Settings.OutlookSetting;
                // Until a store and entry ID are set, there is no map file name and
                // IsSyncFileExist is false.
                Assert.Equal("", outlook.SyncMapFile);
                Assert.False(outlook.IsSyncFileExist());

                // both IDs hash to Base64 text that holds a slash
                outlook.OLStoreID = "store";
                outlook.OLEntryID = "entry";
                string settingPath = project.Project.GetPath(WCProject.ProjectFolderID.WCP_SETTING);
                string map = outlook.SyncMapFile;
                // The path is the setting folder, then a syncmap subfolder, then a name starting
                // with Outlook_.
                Assert.StartsWith(settingPath + "syncmap\\Outlook_", map);
                // No "/" may remain in the part after the setting folder, so the name stays in
                // that subfolder.
                Assert.DoesNotContain("/", map.Substring(settingPath.Length));

                // Writing a file at the map path makes IsSyncFileExist true, and DeleteSyncMapFile
                // removes it again.
                File.WriteAllText(map, "");
                Assert.True(outlook.IsSyncFileExist());
                outlook.DeleteSyncMapFile();
                Assert.False(outlook.IsSyncFileExist());
            }
        }
    }
}
