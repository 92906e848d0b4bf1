/*
 * PPMlang: small working replacement for the UI-string library. A language file is an INI file
 * in the format of WCSetting: one section per UI language (its WCUI_CharSet number), and under
 * it one key per string id.
 */
using System;
using System.Text;
using WSBUtility;

namespace PPMlang
{
    public class MLGDLL
    {
        private EnviObj m_EnviObj;
        private string m_File;
        private uint m_Lang;

        public MLGDLL(EnviObj enviObj)
        {
            m_EnviObj = enviObj;
        }

        public bool InitMLG()
        {
            return true;
        }

        public void UninitMLG()
        {
            m_File = null;
        }

        /// <summary>
        /// The file becomes the current one when it exists.
        /// </summary>
        public bool SetMLGFile(string path)
        {
            if (!System.IO.File.Exists(path))
                return false;
            m_File = path;
            return true;
        }

        /// <summary>
        /// The language stays active across later SetMLGFile calls.
        /// </summary>
        public bool SetActLang(uint lang)
        {
            m_Lang = lang;
            return true;
        }

        /// <summary>
        /// Appends the current file's string of that id in the active language; false when there
        /// is none.
        /// </summary>
        public bool GetString(int id, StringBuilder text, int size)
        {
            if (m_File == null)
                return false;
            string value;
            try
            {
                WCSetting.GetValue(m_File, m_Lang.ToString(), id.ToString(), out value);
            }
            catch (Exception e)
            {
                WSLog.WriteLog(m_EnviObj, "PPMlang", LOG_LEVEL.LL_ERROR, "Cannot read " + m_File + ": " + e.Message);
                return false;
            }
            if (value == null)
                return false;
            text.Append(value);
            return true;
        }
    }

    /// <summary>
    /// The string ids of WSBLANGUAGE.MLG: one per WRECOG_CharSet name.
    /// </summary>
    public static class MLG_WSBLANGUAGE
    {
        public enum strID
        {
            WCSET_RC_Minimum_Default = 1,
            WCSET_CJK_Minimum,
            CHARSET_PASSPORT,
            WCSET_ENGLISH,
            WCSET_EUROPEAN,
            WCSET_TRAD_CHINESE,
            WCSET_SIMP_CHINESE,
            WCSET_JAPANESE
        }

        public static strID GetIDByString(string name)
        {
            return (strID)Enum.Parse(typeof(strID), name);
        }
    }
}
