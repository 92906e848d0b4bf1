/*
 * Holds the open project's settings in memory: recognition and output charsets and the caption
 * flag as plain fields, two name-order values kept in the shared XGlobalStorage, and a list of
 * user-defined fields. The name-order setters write through to the current project's
 * project.setting. The user-defined list is loaded when the object is built, from the current
 * project's userdefine.SettingX or as 16 defaults, and is mirrored into the display card.
 * SaveUserdefine writes the list back, refreshes the card and raises the modify event.
 */
using System;
using System.Collections.Generic;
using WSBKernel;
using WSBUtility;

namespace WSBSystem
{
    public class WCProjectSetting
    {

        /// <summary>
        /// These initialisers are the defaults that OpenProject keeps for optional keys. The front
        /// and back charsets are replaced by the values read or written on a successful open or
        /// create.
        /// </summary>
        public WSBKernel.WRECOG_CharSet FrontRecogCharset = WRECOG_CharSet.WCSET_RC_Minimum_Default;
        public WSBKernel.WRECOG_CharSet BackRecogCharset = WRECOG_CharSet.WCSET_CJK_Minimum;
        public bool IsFirstCaption = true;

        public WSBKernel.WRECOG_CharSet ChineseOutputCharset = WRECOG_CharSet.WCSET_RC_Minimum_Default;

        /// <summary>
        /// The value is not stored in this object: get and set both go to XGlobalStorage, and the
        /// setter then writes the new name to the current project's project.setting. If that write
        /// fails it is only logged, and the global value stays changed.
        /// </summary>
        public WSBKernel.XGlobalStorage.NAME_ARRAY AsiaFullNameArray
        {
            set
            {
                WSBKernel.XGlobalStorage.GetGlobalX().AsiaFullNameArray = value;

                try
                {
                    WCSetting.SetValue(WSSystem.GetSystem().GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "AsiaFullNameArray", WSBKernel.XGlobalStorage.GetGlobalX().AsiaFullNameArray.ToString());
                }
                catch (System.Exception ex)
                {
                    WSLog.WriteLog(WSBKernel.XGlobalStorage.GetGlobalX().EnvirObj, "Global", LOG_LEVEL.LOG_ERROR, "Can't set setting\r\n" + ex.Message);

                }
            }
            get
            {
                return WSBKernel.XGlobalStorage.GetGlobalX().AsiaFullNameArray;
            }
        }
        /// <summary>
        /// Same write-through pattern for non-Asian names, stored under the key
        /// unAsiaFullNameArray.
        /// </summary>
        public WSBKernel.XGlobalStorage.NAME_ARRAY unAsiaFullNameArray
        {
            set
            {
                WSBKernel.XGlobalStorage.GetGlobalX().unAsiaFullNameArray = value;
                try
                {
                    WCSetting.SetValue(WSSystem.GetSystem().GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "project.setting", "MainSetting", "unAsiaFullNameArray", WSBKernel.XGlobalStorage.GetGlobalX().unAsiaFullNameArray.ToString());
                }
                catch (System.Exception ex)
                {
                    WSLog.WriteLog(WSBKernel.XGlobalStorage.GetGlobalX().EnvirObj, "Global", LOG_LEVEL.LOG_ERROR, "Can't set setting\r\n" + ex.Message);
                }
            }
            get
            {
                return WSBKernel.XGlobalStorage.GetGlobalX().unAsiaFullNameArray;
            }
        }

        /// <summary>
        /// Loading in the constructor means that building this object reads userdefine.SettingX
        /// through WSSystem's current project, not through a path passed in.
        /// </summary>
        public WCProjectSetting()
        {
            LoadUserdefine();
        }

        #region userdefine
        /// <summary>
        /// Holds every user-defined field, valid or not, in file order or, for defaults, in
        /// category order.
        /// </summary>
        private List<WCUserDefine> m_rList = new List<WCUserDefine>();
        public int UserDefineCount
        {
            get
            {
                return m_rList.Count;
            }
        }
        WSSystem GetSystem()
        {
            return WSSystem.GetSystem();
        }

        #region ListView column
        ListColumn m_ListColumn = new ListColumn();
        public ListColumn GetListViewColumn()
        {
            return m_ListColumn;
        }
        #endregion



        public void UpdateDisplayCard()
        {
            if (GetSystem() != null)
            {
                GetSystem().GetDisplayCard();
            }
        }

        /// <summary>
        /// nIdx must lie in 0 to UserDefineCount-1, or List indexing throws.
        /// </summary>
        public WCUserDefine GetUserDefineByIdx(int nIdx)
        {
            return m_rList[nIdx];
        }

        /// <summary>
        /// Returns a new list on each call, in the same order and holding the same WCUserDefine
        /// objects, so a change to an entry shows in both lists.
        /// </summary>
        public List<WCUserDefine> GetValidateUserDefine()
        {
            List<WCUserDefine> tempWCUserDefine = new List<WCUserDefine>();

            foreach (WCUserDefine rUserdefine in m_rList)
            {
                if (rUserdefine.IsValidate())
                {
                    tempWCUserDefine.Add(rUserdefine);
                }
            }

            return tempWCUserDefine;
        }

        // save
        public void Save()
        {
        }
        /// <summary>
        /// Does nothing when no project is current. Otherwise the whole list is written without
        /// checking the result. The display card is then cleared and refilled with valid entries
        /// only, so entries no longer valid drop out. Subscribers receive the valid list taken from
        /// the current project's setting object.
        /// </summary>
        public void SaveUserdefine()
        {

            if (GetSystem().GetCurrProject() != null)
            {
                WSSystem.GetSystem().GetCurrProject().SetSettingValue("userdefine.setting", m_rList);
                this.GetSystem().GetDisplayCard().ClearUserDefine();

                foreach (WCUserDefine rUserdefine in m_rList)
                {
                    if (rUserdefine.IsValidate())
                        GetSystem().GetDisplayCard().AddUserDefine(rUserdefine.FieldID, rUserdefine.Name);

                }
                GetSystem().GetEvent().NotifyUserDefineModify(null, GetSystem().GetCurrProject().GetProjectSetting().GetValidateUserDefine());
            }


        }
        public void LoadUserdefine()
        {
            // On success the deserialized list replaces m_rList. On failure, for example when no
            // file exists yet, m_rList keeps its empty initial list and the defaults below are
            // added.
            bool bloadResult = WSSystem.GetSystem().GetCurrProject().GetSettingValue("userdefine.setting", ref m_rList);

            //if the userdefine file isn't exist
            if (!bloadResult)
            {

                // set default
                for (int i = 0; i < 16; i++)
                {
                    // The defaults take consecutive user-text categories. Entry i gets category
                    // WC_FIELD_CATE_USRTEXT_START + i with a second argument of 0, so the last
                    // entry, i = 15, uses start + 15.
                    WCUserDefine rUserdefine = new WCUserDefine();
                    rUserdefine.FieldID = WSField.GetFieldID(WCFieldCateID.WC_FIELD_CATE_USRTEXT_START + i, 0);
                    rUserdefine.UserFor = WCUDUserfor.UD_UNRECOG;
                    m_rList.Add(rUserdefine);

                }
            }

            // Clearing first keeps the card free of duplicates when the entries are added again.
            if (GetSystem().GetDisplayCard() != null)
            {
                this.GetSystem().GetDisplayCard().ClearUserDefine();
                foreach (WCUserDefine rUserdefine in m_rList)
                {
                    if (rUserdefine.IsValidate())
                        GetSystem().GetDisplayCard().AddUserDefine(rUserdefine.FieldID, rUserdefine.Name);
                }
            }

        }

        /// <summary>
        /// Validation runs before the lookup and throws on bad input. Only the first entry whose
        /// FieldID equals fid is updated, and nothing happens when none matches. This method writes
        /// nothing to disk; SaveUserdefine persists the change and refreshes the card.
        /// </summary>
        public void UpdateUserDefine(WCFieldID fid, string strKey, string strName, WCUDUserfor userfor)
        {
            if (WCUserDefine.CheckValidate(strName, strKey, userfor) == ValidateUsefor.VUFSUCCESS)
            {
                foreach (WCUserDefine rUserdefine in m_rList)
                {
                    if (rUserdefine.FieldID == fid)
                    {
                        rUserdefine.Update(strName, strKey, userfor);
                        return;
                    }

                }
            }
            else
            {
                throw new Exception("Userdefine format fail");
            }




        }
        #endregion userdefine

    }

}
