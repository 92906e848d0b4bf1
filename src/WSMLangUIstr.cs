/*
 * Fetches localized UI strings through MLGDLL from message files kept in one folder. Initial must
 * run before GetUIString, and the finalizer releases the library if Initial created it.
 */
using PPMlang;
using System.Text;
using WSBUtility;

namespace WSBSystem
{
    public class WSMLangUIstr
    {
        private MLGDLL mlgDll;
        private EnviObj m_EnviObj;
        private string m_csMsgFolder;
        private string strLastMsgFile;
        StringBuilder m_strBuild = new StringBuilder(2048, 2048);
        private uint lLastLangu = 0;
        public WSMLangUIstr(string csMsgFolder, EnviObj enviObj)
        {
            m_EnviObj = enviObj;
            m_csMsgFolder = csMsgFolder;
        }
        public bool Initial()
        {
            mlgDll = new MLGDLL(m_EnviObj);
            return mlgDll.InitMLG();
        }
        ~WSMLangUIstr()
        {
            if (mlgDll != null)
                mlgDll.UninitMLG();
        }
        /// <summary>
        /// The file and language are switched only when they differ from the last successful call,
        /// and both are remembered only after success; any failure logs and returns an empty
        /// string. Because the remembered language starts at 0, a first call with language 0 skips
        /// SetActLang.
        /// </summary>
        public string GetUIString(string strFileName, int nID, uint dwLang)
        {
            // The folder and file name are joined by plain concatenation, so the folder must end
            // with a path separator.
            string csMsgFilePath = m_csMsgFolder + strFileName;
            m_strBuild.Clear();
            if (strFileName != strLastMsgFile)
            {
                bool bRet = mlgDll.SetMLGFile(csMsgFilePath);
                if (!bRet)
                {
                    WSLog.WriteLog(m_EnviObj, "WSBGlobal", LOG_LEVEL.LOG_ERROR, "WSMLangUIstr.GetUIString.SetMLGFile = false");
                    return "";
                }
            }
            strLastMsgFile = strFileName;

            if (lLastLangu != dwLang)
            {
                bool bRet = mlgDll.SetActLang(dwLang);
                if (!bRet)
                {
                    WSLog.WriteLog(m_EnviObj, "WSBGlobal", LOG_LEVEL.LOG_ERROR, "WSMLangUIstr.GetUIString.SetActLang = false");
                    return "";
                }
            }
            lLastLangu = dwLang;
            // The shared builder holds 2048 characters, and the size passed is twice that, 4096.
            bool ret = mlgDll.GetString(nID, m_strBuild, m_strBuild.Capacity * 2);
            if (!ret)
            {
                WSLog.WriteLog(m_EnviObj, "WSBGlobal", LOG_LEVEL.LOG_ERROR, "WSMLangUIstr.GetUIString.GetString = false");
                return "";
            }
            return m_strBuild.ToString();
        }
    }
}
