/*
 * WSBKernel global storage: small working replacement for the kernel's shared state: the
 * displayed fields and their names, the country table, the recognition charset record and the
 * string ids of the field and country language files.
 */
using System;
using System.Collections.Generic;
using WSBUtility;

namespace WSBKernel
{
    /// <summary>
    /// The string ids of WSBCARDFIELD.MLG: the nine list fields, then the 16 user text fields.
    /// </summary>
    public static class MLG_WSBCARDFIELD
    {
        public enum strID
        {
            WCF_NAME = 1,
            WCF_FIRSTNAME,
            WCF_LASTNAME,
            WCF_JOBTITLE,
            WCF_COMPANY,
            WCF_DEPARTMENT,
            WCF_EMAIL,
            WCF_ADDRESS,
            WCF_LASTMODIFYTIME,
            WCF_USRTEXT_1,
            WCF_USRTEXT_2,
            WCF_USRTEXT_3,
            WCF_USRTEXT_4,
            WCF_USRTEXT_5,
            WCF_USRTEXT_6,
            WCF_USRTEXT_7,
            WCF_USRTEXT_8,
            WCF_USRTEXT_9,
            WCF_USRTEXT_10,
            WCF_USRTEXT_11,
            WCF_USRTEXT_12,
            WCF_USRTEXT_13,
            WCF_USRTEXT_14,
            WCF_USRTEXT_15,
            WCF_USRTEXT_16
        }
    }

    /// <summary>
    /// The string ids of CountryCode.mlg.
    /// </summary>
    public static class MLG_COUNTRYCODE
    {
        public enum strID
        {
            CC_TW = 1,
            CC_US,
            CC_JP,
            CC_DE,
            CC_FR
        }
    }

    public class WSCharSet
    {
        public WRECOG_CharSet uID;
        public WRECOG_CharSet[] aryAutoRegID;
        public WRECOG_CharSet[] aryManulRegID;
        public string Name;
    }

    public class WDisplayCard
    {
        private List<WCFieldID> m_FieldIDs = new List<WCFieldID>();
        private List<MLG_WSBCARDFIELD.strID> m_StrIDs = new List<MLG_WSBCARDFIELD.strID>();
        private Dictionary<MLG_WSBCARDFIELD.strID, string> m_Names = new Dictionary<MLG_WSBCARDFIELD.strID, string>();
        private Dictionary<WCFieldID, string> m_UserDefine = new Dictionary<WCFieldID, string>();

        /// <summary>
        /// Builds the displayed fields: the nine list fields and the 16 user text fields.
        /// </summary>
        public void Init()
        {
            m_FieldIDs.Clear();
            m_StrIDs.Clear();
            foreach (WCFieldID fid in Enum.GetValues(typeof(WCFieldID)))
            {
                m_FieldIDs.Add(fid);
                m_StrIDs.Add((MLG_WSBCARDFIELD.strID)(int)fid);
            }
            for (int i = 0; i < 16; i++)
            {
                m_FieldIDs.Add(WSField.GetFieldID(WCFieldCateID.WC_FIELD_CATE_USRTEXT_START + i, 0));
                m_StrIDs.Add(MLG_WSBCARDFIELD.strID.WCF_USRTEXT_1 + i);
            }
        }

        public int FieldCount
        {
            get { return m_StrIDs.Count; }
        }

        public MLG_WSBCARDFIELD.strID GetFieldAt(int i)
        {
            return m_StrIDs[i];
        }

        public void AddField(MLG_WSBCARDFIELD.strID id, string name)
        {
            m_Names[id] = name;
        }

        public void ClearUserDefine()
        {
            m_UserDefine.Clear();
        }

        public void AddUserDefine(WCFieldID fid, string name)
        {
            m_UserDefine[fid] = name;
        }

        /// <summary>
        /// The user-defined name, else the name given by AddField, else "".
        /// </summary>
        public string FieldName(WCFieldID fid)
        {
            string name;
            if (m_UserDefine.TryGetValue(fid, out name))
                return name;
            int i = m_FieldIDs.IndexOf(fid);
            if (i >= 0 && m_Names.TryGetValue(m_StrIDs[i], out name))
                return name;
            return "";
        }
    }

    public class XCountryCode
    {
        private static readonly string[] m_Keys = { "TW", "US", "JP", "DE", "FR" };
        private static readonly MLG_COUNTRYCODE.strID[] m_IDs =
        {
            MLG_COUNTRYCODE.strID.CC_TW,
            MLG_COUNTRYCODE.strID.CC_US,
            MLG_COUNTRYCODE.strID.CC_JP,
            MLG_COUNTRYCODE.strID.CC_DE,
            MLG_COUNTRYCODE.strID.CC_FR
        };
        private Array m_UIs = Enum.GetValues(typeof(WCUI_CharSet));
        private Dictionary<string, string> m_Names = new Dictionary<string, string>();

        public int UICount
        {
            get { return m_UIs.Length; }
        }

        public WCUI_CharSet GetUIByIdx(int i)
        {
            return (WCUI_CharSet)m_UIs.GetValue(i);
        }

        public int CountryCount
        {
            get { return m_Keys.Length; }
        }

        public string GetKey(int j)
        {
            return m_Keys[j];
        }

        public MLG_COUNTRYCODE.strID GetID(int j)
        {
            return m_IDs[j];
        }

        /// <summary>
        /// Keeps the country's name in that UI language.
        /// </summary>
        public void Add(WCUI_CharSet ui, string key, string name)
        {
            m_Names[(int)ui + "/" + key] = name;
        }
    }

    public class XGlobalStorage
    {
        public enum NAME_ARRAY
        {
            NAME_FULL = 1,
            NAME_FIRST_LAST
        }

        private static XGlobalStorage m_GlobalX;

        public static XGlobalStorage GetGlobalX()
        {
            return m_GlobalX;
        }

        public static void SetGlobalX(XGlobalStorage globalX)
        {
            m_GlobalX = globalX;
        }

        public XGlobalStorage(EnviObj enviObj)
        {
            EnvirObj = enviObj;
            DisplayCard = new WDisplayCard();
            CountryCode = new XCountryCode();
            SortField = WCFieldID.WCF_NAME;
            AsiaFullNameArray = NAME_ARRAY.NAME_FULL;
            unAsiaFullNameArray = NAME_ARRAY.NAME_FIRST_LAST;
        }

        public EnviObj EnvirObj { get; private set; }
        public WDisplayCard DisplayCard { get; private set; }
        public XCountryCode CountryCode { get; private set; }
        public WCFieldID SortField { get; set; }
        public WCUI_CharSet ProductUICharSet { get; set; }
        public bool IsDislpayCorpateNum { get; set; }
        public bool IsDisplayMiddleName { get; set; }
        public bool IsDisplayPhonetic { get; set; }
        public bool IsAsia { get; set; }
        public NAME_ARRAY AsiaFullNameArray { get; set; }
        public NAME_ARRAY unAsiaFullNameArray { get; set; }
    }
}
