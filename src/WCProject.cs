/*
 * Keeps one project open at a time as a root folder path plus a WCProjectSetting, and turns that
 * root into fixed sub-paths for data, pictures, settings, logs, temp files and the database file.
 * OpenProject reads the main keys from Setting\project.setting and then makes sure the folder tree
 * exists. NewProject builds the tree first and then writes the two recognition charsets. The
 * charset and caption setters change the in-memory setting and immediately write the same key back
 * to project.setting. Helpers read and write other setting-folder files, either as section/key
 * strings through WCSetting or as whole objects serialized to XML.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using WSBKernel;
using WSBUtility;
using WSBScan;


namespace WSBSystem
{
    /// <summary>
    /// Manage the project ----> include the path, DB, picture, scanset
    /// </summary>
    public class WCProject
    {

        #region methodGetprojectsetting

        /// <summary>
        /// Returns the live setting object by reference, so changes made through it affect this
        /// project; it is null while no project is open.
        /// </summary>
        public WCProjectSetting GetProjectSetting()
        {
            return m_ProjectSetting;
        }
        #endregion

        #region config
        /// <summary>
        /// project.setting
        /// MainSetting
        ///      FrontRecogCharset
        ///      BackRecogCharset
        /// </summary>
        /// 
        public WSBKernel.WRECOG_CharSet ChineseOutput
        {
            // With no project open the value is dropped silently. Otherwise the in-memory value
            // changes first and then the key is written. If the write throws, the error is only
            // logged and memory keeps the new value, so file and memory can differ until the next
            // successful write.
            set
            {
                if (m_ProjectSetting != null)
                {
                    try
                    {
                        m_ProjectSetting.ChineseOutputCharset = value;
                        WCSetting.SetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "ChineseOutputCharset", m_ProjectSetting.ChineseOutputCharset.ToString());
                    }
                    catch (System.Exception ex)
                    {
                        WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "Can't set setting\r\n" + ex.Message);

                    }
                }

            }
            get
            {
                return m_ProjectSetting.ChineseOutputCharset;
            }
        }

        /// <summary>
        /// Stored as the text of bool.ToString, True or False, which Boolean.Parse in OpenProject
        /// reads back.
        /// </summary>
        public bool IsFirstCaption
        {
            set
            {
                if (m_ProjectSetting != null)
                {
                    try
                    {
                        m_ProjectSetting.IsFirstCaption = value;
                        WCSetting.SetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "IsFirstCaption", m_ProjectSetting.IsFirstCaption.ToString());
                    }
                    catch (System.Exception ex)
                    {
                        WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "Can't set setting\r\n" + ex.Message);

                    }
                }

            }
            get
            {
                return m_ProjectSetting.IsFirstCaption;
            }
        }
        /// <summary>
        /// Same write-through pattern as ChineseOutput. Unlike that key, BackRecogCharset is
        /// required when opening: a stored name OpenProject cannot parse fails the whole open.
        /// </summary>
        public WRECOG_CharSet LangBack
        {
            set
            {
                if (m_ProjectSetting != null)
                {
                    try
                    {
                        m_ProjectSetting.BackRecogCharset = value;
                        WCSetting.SetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "BackRecogCharset", m_ProjectSetting.BackRecogCharset.ToString());
                    }
                    catch (System.Exception ex)
                    {
                        WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "Can't set setting\r\n" + ex.Message);
                    }
                }
            }
            get
            {
                return m_ProjectSetting.BackRecogCharset;
            }
        }
        /// <summary>
        /// Write-through like the other setters. FrontRecogCharset is also required when opening,
        /// so its enum name must round-trip through ToString and Enum.Parse.
        /// </summary>
        public WRECOG_CharSet LangFront
        {
            set
            {
                if (m_ProjectSetting != null)
                {
                    try
                    {
                        m_ProjectSetting.FrontRecogCharset = value;
                        WCSetting.SetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "FrontRecogCharset", m_ProjectSetting.FrontRecogCharset.ToString());
                    }
                    catch (System.Exception ex)
                    {
                        WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "Can't set setting\r\n" + ex.Message);

                    }

                }
            }
            get
            {
                return m_ProjectSetting.FrontRecogCharset;
            }
        }

        /// <summary>
        /// Held only in memory. Nothing in this class persists it or resets it, including
        /// CloseProject.
        /// </summary>
        public Guid DBID
        {
            set
            {
                m_DBID = value;
            }
            get
            {
                return m_DBID;
            }
        }

        bool m_bReadonly;
        /// <summary>
        /// Plain in-memory flag. It is not saved to project.setting and not cleared by
        /// CloseProject.
        /// </summary>
        public bool IsReadOnly
        {
            set
            {
                m_bReadonly = value;
            }
            get
            {
                return m_bReadonly;
            }
        }
        #endregion
        /// <summary>
        /// Returned by OpenProject. Setting load failure is reported before any folder is checked,
        /// and folder failure is reported after the settings loaded.
        /// </summary>
        public enum OpenProjErrorID
        {
            WCP_OPENED_SUCCESS,	//打開成功
            WCP_LOAD_SETTING_FAIL,
            WCP_CREATED_FAILED,
        }
        /// <summary>
        /// NewProject returns WCP_CREATED_FAILED when the folder tree cannot be made and
        /// WCP_WRITE_FAILED when either charset key cannot be written.
        /// </summary>
        public enum CreateProjErrorID
        {
            WCP_ALREADY_EXISTS,		//專案已存在
            WCP_CREATED_SUCCESS,	//建立成功
            WCP_CREATED_FAILED,		//建立失敗
            WCP_WRITE_FAILED,		//寫入檔案錯誤
        }

        /// <summary>
        /// Numbering starts at 1, so default(ProjectFolderID), value 0, matches no case in GetPath
        /// and yields an empty string. WCP_DATABASE_FILE names a file rather than a folder, and
        /// CreateDefaultFolder does not create it.
        /// </summary>
        public enum ProjectFolderID
        {
            WCP_MAIN_PATH = 0x1, //專案的主要路徑
            WCP_DATA, // 存放專案資料目錄
            WCP_PIC,//圖片目錄
            WCP_SETTING,//設定檔目錄
            WCP_LOG, //LOG檔目錄
            WCP_DATABASE_FILE, //DB目錄
            WCP_TEMP, //暫存目錄
            WCP_PIC_RELATIVE //圖片目錄
        }

        /// <summary>
        /// Sub-paths relative to the project root. Each ends in a backslash so that GetPath can
        /// concatenate them and callers can append file names directly. The picture folder sits
        /// inside the data folder.
        /// </summary>
        static string m_WData_Path = "Data\\";
        static string m_wPic_Path = "Data\\Pic\\";
        static string m_WSetting_Path = "Setting\\";
        static string m_WLog_Path = "Log\\";
        static string m_wDBFile = "Default.db";
        Guid m_DBID;


        /// <summary>
        /// Project root. It is empty before the first open and null after a close or a failed open
        /// or create. Every GetPath result except WCP_PIC_RELATIVE starts with it.
        /// </summary>
        private string m_WCP_FilePath = "";
        private WCProjectSetting m_ProjectSetting = null;

        private WSBUtility.EnviObj m_EnviObj;
        /// <summary>
        /// The environment object is used here only as the first argument to WSLog.WriteLog.
        /// </summary>
        public WCProject(WSBUtility.EnviObj enviObj)
        {
            m_EnviObj = enviObj;
        }

        public bool IsOpened()
        {
            // A fresh instance has an empty path but a null setting, so it reports false until
            // OpenProject or NewProject succeeds.
            if (m_ProjectSetting != null && m_WCP_FilePath != null)
                return true;
            return false;
        }

        public void CloseProject()
        {
            // Only forgets the in-memory state; nothing is written, because the setters already
            // persist each change. Name-order values already placed in XGlobalStorage stay as they
            // are.
            m_ProjectSetting = null;
            m_WCP_FilePath = null;
        }
        /// <summary>
        /// 開啟Project
        /// </summary>
        /// <param name="strProjectPath"></param>
        /// <returns></returns>
        public OpenProjErrorID OpenProject(string strProjectPath)
        {

            // The path must be set before any GetPath call, because every setting file path below
            // is derived from it.
            m_WCP_FilePath = strProjectPath;
            // A new WCProjectSetting supplies the field defaults for any optional key that is
            // absent. Its constructor also loads the user-defined field list.
            m_ProjectSetting = new WCProjectSetting();
            try
            {
                // read setting file - project.Setting
                string strValue = "";
                // An empty or unknown name makes Enum.Parse throw, which reaches the outer catch
                // and fails the open. For example, a stored text of WCSET_CJK_Minimum parses to
                // that enum member.
                WCSetting.GetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "FrontRecogCharset", out strValue);
                m_ProjectSetting.FrontRecogCharset = (WSBKernel.WRECOG_CharSet)Enum.Parse(typeof(WSBKernel.WRECOG_CharSet), strValue);

                WCSetting.GetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "BackRecogCharset", out strValue);
                m_ProjectSetting.BackRecogCharset = (WSBKernel.WRECOG_CharSet)Enum.Parse(typeof(WSBKernel.WRECOG_CharSet), strValue);

                // without a stored value, the WCProjectSetting default stays
                try
                {
                    WCSetting.GetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "ChineseOutputCharset", out strValue);
                    // A value that is present but is not a member name throws and is swallowed by
                    // the inner catch, so it also leaves the default instead of failing the open.
                    if (!string.IsNullOrEmpty(strValue))
                        m_ProjectSetting.ChineseOutputCharset = (WSBKernel.WRECOG_CharSet)Enum.Parse(typeof(WSBKernel.WRECOG_CharSet), strValue);
                }
                catch (System.Exception)
                {
                }
                try
                {
                    WCSetting.GetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "IsFirstCaption", out strValue);
                    // Boolean.Parse accepts True or False in any letter case. Any other text is
                    // ignored and the default of true stays.
                    if (!string.IsNullOrEmpty(strValue))
                        m_ProjectSetting.IsFirstCaption = Boolean.Parse(strValue);
                }
                catch (System.Exception)
                {
                }



                // Both name-order keys go into the shared XGlobalStorage rather than
                // m_ProjectSetting, so they are overwritten on every open and survive
                // CloseProject. Missing or invalid values fall back to NAME_FULL for Asian names
                // and NAME_FIRST_LAST for the others.
                try
                {
                    WCSetting.GetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "AsiaFullNameArray", out strValue);
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        WSBKernel.XGlobalStorage.GetGlobalX().AsiaFullNameArray = (WSBKernel.XGlobalStorage.NAME_ARRAY)Enum.Parse(typeof(WSBKernel.XGlobalStorage.NAME_ARRAY), strValue);
                    }
                    else
                        WSBKernel.XGlobalStorage.GetGlobalX().AsiaFullNameArray = WSBKernel.XGlobalStorage.NAME_ARRAY.NAME_FULL;
                }
                catch (System.Exception ex)
                {
                    WSBKernel.XGlobalStorage.GetGlobalX().AsiaFullNameArray = WSBKernel.XGlobalStorage.NAME_ARRAY.NAME_FULL;

                }
                try
                {
                    WCSetting.GetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "unAsiaFullNameArray", out strValue);
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        WSBKernel.XGlobalStorage.GetGlobalX().unAsiaFullNameArray = (WSBKernel.XGlobalStorage.NAME_ARRAY)Enum.Parse(typeof(WSBKernel.XGlobalStorage.NAME_ARRAY), strValue);
                    }
                    else
                        WSBKernel.XGlobalStorage.GetGlobalX().unAsiaFullNameArray = WSBKernel.XGlobalStorage.NAME_ARRAY.NAME_FIRST_LAST;
                }
                catch (System.Exception ex)
                {
                    WSBKernel.XGlobalStorage.GetGlobalX().unAsiaFullNameArray = WSBKernel.XGlobalStorage.NAME_ARRAY.NAME_FIRST_LAST;

                }


            }
            catch (Exception ex)
            {
                // Clearing both fields makes IsOpened report false and leaves no half-read setting
                // in place.
                m_ProjectSetting = null;
                m_WCP_FilePath = null;
                WSBUtility.WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "OpenProject =" + ex.Message);
                return OpenProjErrorID.WCP_LOAD_SETTING_FAIL;
            }

            // create defaultfolder , if folder isn't create
            if (!CreateDefaultFolder())
            {
                // The settings did load but are discarded so the object is left closed.
                m_ProjectSetting = null;
                m_WCP_FilePath = null;
                WSBUtility.WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "CreateDefaultFolder FAIL");
                return OpenProjErrorID.WCP_CREATED_FAILED;
            }
            return OpenProjErrorID.WCP_OPENED_SUCCESS;
        }

        /// <summary>
        /// 開啟專案(非Eclose)
        /// </summary>
        /// <param name="strProjectPath"></param>
        /// <param name="recogSetFront">辯識設定的來源語系</param>
        /// <param name="recogSetBack">辯識設定的來源語系</param>
        /// <returns></returns>
        public CreateProjErrorID NewProject(string strProjectPath, WRECOG_CharSet recogSetFront, WRECOG_CharSet recogSetBack)
        {
            // The folder tree is created before anything is written, because the setting file
            // lives in the Setting folder that CreateDefaultFolder makes.
            m_WCP_FilePath = strProjectPath;

            if (!CreateDefaultFolder())
            {
                // Only the path is cleared, and m_ProjectSetting keeps any earlier value. IsOpened
                // still reports false because the path is null.
                m_WCP_FilePath = null;
                WSBUtility.WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "CreateDefaultFolder FAIL");
                return CreateProjErrorID.WCP_CREATED_FAILED;
            }

            // save new Project Setting

            m_ProjectSetting = new WCProjectSetting();
            try
            {
                // Each key is written to the file before its in-memory field is set.
                // ChineseOutputCharset and IsFirstCaption are not written, so a later OpenProject
                // finds them absent and keeps the WCProjectSetting defaults.
                WCSetting.SetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "FrontRecogCharset", recogSetFront.ToString());
                m_ProjectSetting.FrontRecogCharset = recogSetFront;
                WCSetting.SetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "BackRecogCharset", recogSetBack.ToString());
                m_ProjectSetting.BackRecogCharset = recogSetBack;
            }
            catch (Exception ex)
            {
                // Either write failing discards the whole setting, even if the first key already
                // reached the file.
                m_ProjectSetting = null;
                m_WCP_FilePath = null;
                WSBUtility.WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "NewProject" + ex.Message);
                return CreateProjErrorID.WCP_WRITE_FAILED;

            }

            return CreateProjErrorID.WCP_CREATED_SUCCESS;


        }

        /// <summary>
        /// Creates each missing folder in the order root, Data, Log, Data\Pic, Setting, temp, and
        /// returns false at the first one it cannot create. Only IOException is caught and logged;
        /// other exceptions from the Directory calls, such as UnauthorizedAccessException, reach
        /// the caller.
        /// </summary>
        bool CreateDefaultFolder()
        {
            try
            {
                DirectoryInfo directoryInfo;

                // A cleared path, after a close or a failed open, cannot yield folders, so the
                // method fails before touching the file system.
                if (m_WCP_FilePath == null)
                    return false;

                //create project folder

                if (!Directory.Exists(GetPath(WCProject.ProjectFolderID.WCP_MAIN_PATH)))
                {
                    directoryInfo = Directory.CreateDirectory(GetPath(WCProject.ProjectFolderID.WCP_MAIN_PATH));
                    if (directoryInfo == null)
                        return false;
                }
                // create project data folder
                if (!Directory.Exists(GetPath(WCProject.ProjectFolderID.WCP_DATA)))
                {
                    directoryInfo = Directory.CreateDirectory(GetPath(WCProject.ProjectFolderID.WCP_DATA));
                    if (directoryInfo == null)
                        return false;
                }

                // create project log folder
                if (!Directory.Exists(GetPath(WCProject.ProjectFolderID.WCP_LOG)))
                {
                    directoryInfo = Directory.CreateDirectory(GetPath(WCProject.ProjectFolderID.WCP_LOG));
                    if (directoryInfo == null)
                        return false;
                }
                //create project pic folder

                if (!Directory.Exists(GetPath(WCProject.ProjectFolderID.WCP_PIC)))
                {
                    directoryInfo = Directory.CreateDirectory(GetPath(WCProject.ProjectFolderID.WCP_PIC));
                    if (directoryInfo == null)
                        return false;
                }
                //create project setting folder

                if (!Directory.Exists(GetPath(WCProject.ProjectFolderID.WCP_SETTING)))
                {
                    directoryInfo = Directory.CreateDirectory(GetPath(WCProject.ProjectFolderID.WCP_SETTING));
                    if (directoryInfo == null)
                        return false;
                }

                //create project temp folder

                if (!Directory.Exists(GetPath(WCProject.ProjectFolderID.WCP_TEMP)))
                {
                    directoryInfo = Directory.CreateDirectory(GetPath(WCProject.ProjectFolderID.WCP_TEMP));
                    if (directoryInfo == null)
                        return false;
                }
            }
            catch (IOException ex)
            {

                WSLog.WriteLog(m_EnviObj, "Global", LOG_LEVEL.LOG_ERROR, "CreateDefaultFolder exception =" + ex.Message);
                return false;

            }

            return true;
        }

        /// <summary>
        /// Builds paths by plain concatenation, so the root needs a trailing backslash. With root
        /// C:\P\, WCP_SETTING gives C:\P\Setting\ and WCP_DATABASE_FILE gives C:\P\Data\Default.db.
        /// WCP_PIC_RELATIVE gives only Data\Pic\, without the root.
        /// </summary>
        public string GetPath(WCProject.ProjectFolderID iFolderID)
        {
            string strpath = "";


            switch (iFolderID)
            {
                case ProjectFolderID.WCP_MAIN_PATH:
                    strpath = m_WCP_FilePath;
                    break;

                case ProjectFolderID.WCP_DATABASE_FILE:
                    strpath = m_WCP_FilePath + m_WData_Path + m_wDBFile;
                    break;

                case ProjectFolderID.WCP_DATA:
                    strpath = m_WCP_FilePath + m_WData_Path;
                    break;

                case ProjectFolderID.WCP_LOG:
                    strpath = m_WCP_FilePath + m_WLog_Path;
                    break;

                case ProjectFolderID.WCP_PIC:
                    strpath = m_WCP_FilePath + m_wPic_Path;
                    break;
                case ProjectFolderID.WCP_PIC_RELATIVE:
                    strpath = m_wPic_Path;
                    break;

                case ProjectFolderID.WCP_SETTING:
                    strpath = m_WCP_FilePath + m_WSetting_Path;
                    break;

                case ProjectFolderID.WCP_TEMP:
                    strpath = m_WCP_FilePath + "temp\\";
                    break;


            }

            return strpath;
        }


        /// <summary>
        /// Takes the exact file name including its extension, unlike the object overloads below. A
        /// missing file is not an error for File.Delete, and any exception is ignored without a log
        /// entry.
        /// </summary>
        public void DeleteSettingFile(string stFileName)
        {
            try
            {
                File.Delete(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + stFileName);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes one section/key pair into the named file in the setting folder. A failure is only
        /// logged as a warning, so callers get no signal.
        /// </summary>
        public void SetSettingValue(string stFileName, string strSection, string strKey, string strValue)
        {
            try
            {
                WCSetting.SetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + stFileName, strSection, strKey, strValue);
            }
            catch (System.Exception ex)
            {

                WSLog.WriteLog(m_EnviObj, "WSBGlobal", LOG_LEVEL.LOG_WARNING, "SetSettingValue fail file=" + stFileName + "sec=" + strSection + "Key=" + strKey + "value=" + strValue);
            }

        }


        /// <summary>
        /// Reads a whole object from the named file with its extension replaced by .SettingX; for
        /// example, userdefine.setting becomes userdefine.SettingX. objValue must already hold an
        /// instance, because its runtime type picks the serializer. On any failure, including a
        /// missing file or a null objValue, it returns false and leaves objValue untouched.
        /// </summary>
        public bool GetSettingValue<T>(string stFileName, ref T objValue)
        {
            string dstFilepath = GetPath(WCProject.ProjectFolderID.WCP_SETTING) + stFileName;
            dstFilepath = Path.ChangeExtension(dstFilepath, ".SettingX");
            try
            {
                XmlSerializer deserializer = new XmlSerializer(objValue.GetType());
                using (StreamReader reader = new StreamReader(dstFilepath))
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTDs are refused and no resolver is set, so the reader loads no external
                    // entities or documents while parsing.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    objValue = (T)deserializer.Deserialize(XmlReader.Create(reader, readerSettings));
                }
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }

        }
        /// <summary>
        /// Writes objValue under the same .SettingX name rule and replaces any existing file. It
        /// returns false instead of throwing, including when objValue is null.
        /// </summary>
        public bool SetSettingValue<T>(string stFileName, T objValue)
        {
            string dstFilepath = GetPath(WCProject.ProjectFolderID.WCP_SETTING) + stFileName;
            dstFilepath = Path.ChangeExtension(dstFilepath, ".SettingX");
            try
            {

                XmlSerializer serializer = new XmlSerializer(objValue.GetType());

                using (StreamWriter writer = new StreamWriter(dstFilepath))
                    serializer.Serialize(writer, objValue);
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }

        }

        /// <summary>
        /// Non-generic twin of the reader above. objValue is replaced by the deserialized object
        /// typed as object, so callers must cast it.
        /// </summary>
        public bool GetSettingValue(string stFileName, ref object objValue)
        {
            string dstFilepath = GetPath(WCProject.ProjectFolderID.WCP_SETTING) + stFileName;
            dstFilepath = Path.ChangeExtension(dstFilepath, ".SettingX");
            try
            {
                XmlSerializer deserializer = new XmlSerializer(objValue.GetType());
                using (StreamReader reader = new StreamReader(dstFilepath))
                {
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    objValue = deserializer.Deserialize(XmlReader.Create(reader, readerSettings));
                }
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }

        }
        /// <summary>
        /// A call with a typed argument, such as a List, binds to the generic overload; this one is
        /// chosen when the argument's static type is object.
        /// </summary>
        public bool SetSettingValue(string stFileName, object objValue)
        {
            string dstFilepath = GetPath(WCProject.ProjectFolderID.WCP_SETTING) + stFileName;
            dstFilepath = Path.ChangeExtension(dstFilepath, ".SettingX");
            try
            {

                XmlSerializer serializer = new XmlSerializer(objValue.GetType());

                using (StreamWriter writer = new StreamWriter(dstFilepath))
                    serializer.Serialize(writer, objValue);
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }

        }

        public void GetSettingValue(string stFileName, string strSection, string strKey, ref object objValue)
        {
            XmlSerializer serializer = new XmlSerializer(objValue.GetType());
            System.IO.StringWriter writer = new System.IO.StringWriter();
            serializer.Serialize(writer, objValue);
            WSField field = new WSField(WCFieldCateID.WC_FIELD_CATE_USERDEFINE_START, 0);
            field.SetValue(writer.ToString());
            writer.Close();

        }


        /// <summary>
        /// On any failure the key reads as an empty string and a warning is logged, so an absent
        /// file and an empty value look the same to the caller.
        /// </summary>
        public void GetSettingValue(string stFileName, string strSection, string strKey, out string strValue)
        {
            try
            {
                WCSetting.GetValue(GetPath(WCProject.ProjectFolderID.WCP_SETTING) + stFileName, strSection, strKey, out strValue);
            }
            catch (System.Exception ex)
            {

                WSLog.WriteLog(m_EnviObj, "WSBGlobal", LOG_LEVEL.LOG_WARNING, "GetSettingValue fail file=" + stFileName + "sec=" + strSection + "Key=" + strKey);
                strValue = "";

            }
        }
    }
}
