/*
 * WSBGlobal: small working replacement for the product library: the product's fixed facts for
 * this build and its folders. Only the members that WSBSystem calls are here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WSBKernel;
using WSBUtility;

namespace WSBGlobal
{
    public enum ProductFolderID
    {
        PF_LANGUAGE = 1,
        PF_PROJECT
    }

    public class WSProduct
    {
        private EnviObj m_EnviObj;

        public WSProduct(EnviObj enviObj)
        {
            m_EnviObj = enviObj;
        }

        /// <summary>
        /// The HKCU key that holds the product's values.
        /// </summary>
        public static string GetProductRegisterRoot()
        {
            return "Software\\WSBSystem";
        }

        public static string GetDefaultLogPath()
        {
            return UserFolder("Log");
        }

        /// <summary>
        /// Language: the folder beside the assemblies (this one is deployed beside WSBSystem; its
        /// code base is where it was loaded from, also when the host shadow-copies it).
        /// Project: the default project folder. Both end with a separator.
        /// </summary>
        public string GetPath(ProductFolderID id)
        {
            if (id == ProductFolderID.PF_LANGUAGE)
                return Path.Combine(Path.GetDirectoryName(new Uri(typeof(WSProduct).Assembly.CodeBase).LocalPath), "Language") + Path.DirectorySeparatorChar;
            return UserFolder("Project");
        }

        public bool Initial()
        {
            if (Directory.Exists(GetPath(ProductFolderID.PF_LANGUAGE)))
                return true;
            WSLog.WriteLog(m_EnviObj, "Startup", LOG_LEVEL.LL_ERROR, "Language folder missing: " + GetPath(ProductFolderID.PF_LANGUAGE));
            return false;
        }

        public string ProductName
        {
            get { return "WSBSystem"; }
        }

        public WCUI_CharSet UILanguage
        {
            get { return WCUI_CharSet.WCUI_ENGLISH; }
        }

        public bool IsAsia
        {
            get { return false; }
        }

        public bool IsSupportScan
        {
            get { return true; }
        }

        public bool IsDislpayCorpateNum
        {
            get { return false; }
        }

        public bool IsDisplayMiddleName
        {
            get { return false; }
        }

        public bool IsDisplayPhonetic
        {
            get { return false; }
        }

        public WRECOG_CharSet GetDefaultKernelCharset()
        {
            return WRECOG_CharSet.WCSET_RC_Minimum_Default;
        }

        public List<WCLabelID> GetSupportDBLabelList()
        {
            return new List<WCLabelID>((WCLabelID[])Enum.GetValues(typeof(WCLabelID)));
        }

        private static string UserFolder(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WSBSystem", name) + Path.DirectorySeparatorChar;
        }
    }
}
