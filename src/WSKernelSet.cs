/*
 * Keeps the list of languages the kernel reports, each as a WSCharSet with an ID, a name and
 * arrays of region IDs for automatic and manual use. SetRegIDbyCharSetID adds entries after
 * checking their IDs with WSKernel.CheckRowCharsetIDValidate. The indexer, GetLangID and GetRegion
 * read the entries back by position or by ID.
 */
using WSBKernel;
using System.Collections.Generic;
using System;

namespace WSBSystem
{
    public partial class WSKernelSet
    {
        private List<WSCharSet> m_aryCharSet = new List<WSCharSet>();

        public int LangCount
        {
            get
            {
                if (m_aryCharSet == null)
                    return 0;
                return m_aryCharSet.Count;
            }
        }
        /// <summary>
        /// 取回傳多國語言資訊
        /// </summary>
        /// <param name="nIdx">language的index</param>
        /// <returns>多國語言資訊</returns>
        public WSCharSet this[int nIdx]
        {
            get
            {
                // An index at or past the count returns null instead of throwing.
                if (nIdx < LangCount)
                {
                    return m_aryCharSet[nIdx];
                }
                return null;
            }
        }
        /// <summary>
        /// Returns 0 when the index is at or past the count.
        /// </summary>
        public WRECOG_CharSet GetLangID(int nIdx)
        {
            if (m_aryCharSet != null)
            {
                if (nIdx < m_aryCharSet.Count)
                {
                    return (m_aryCharSet[nIdx].uID);
                }
            }
            return 0;
        }
        /// <summary>
        /// Finds the first entry whose uID equals nLangID and returns its automatic or manual
        /// region array, chosen by bAuto. Returns null when no entry matches or the chosen array is
        /// null.
        /// </summary>
        public WRECOG_CharSet[] GetRegion(WRECOG_CharSet nLangID, bool bAuto)
        {
            if (m_aryCharSet != null)
            {
                for (int nIdx = 0; nIdx < m_aryCharSet.Count; nIdx++)
                {
                    if (m_aryCharSet[nIdx].uID == nLangID)
                    {
                        if (bAuto)
                        {
                            if (m_aryCharSet[nIdx].aryAutoRegID != null)
                                return m_aryCharSet[nIdx].aryAutoRegID;
                        }
                        else
                        {
                            if (m_aryCharSet[nIdx].aryManulRegID != null)
                                return m_aryCharSet[nIdx].aryManulRegID;
                        }
                        break;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Each call appends exactly one entry, so positions follow call order. When the validated
        /// charset ID is not positive, the entry is still added, but its region arrays and name
        /// stay unset, so GetRegion returns null for it.
        /// </summary>
        public void SetRegIDbyCharSetID(ushort uCharSetID, string strName, ushort[] aryAutoRegID, ushort[] aryManualID)
        {
            if (m_aryCharSet == null)
            {
                m_aryCharSet = new List<WSCharSet>();
            }
            WSCharSet sCCharSet = new WSCharSet();
            sCCharSet.uID = WSKernel.CheckRowCharsetIDValidate(uCharSetID);
            if (sCCharSet.uID > 0)
            {
                sCCharSet.aryAutoRegID = CheckRowCharsetIDValidateAry(aryAutoRegID);
                sCCharSet.aryManulRegID = CheckRowCharsetIDValidateAry(aryManualID);
                sCCharSet.Name = strName;
            }
            m_aryCharSet.Add(sCCharSet);
        }
        /// <summary>
        /// Turns the region ids that the kernel filled into charsets, leaving out 0 and invalid ids.
        /// </summary>
        private WRECOG_CharSet[] CheckRowCharsetIDValidateAry(ushort[] aryRowID)
        {
            List<WRECOG_CharSet> aryRegID = new List<WRECOG_CharSet>();
            // For example, three ids where the middle one validates to 0 give a two-element array
            // in input order.
            foreach (ushort uRowID in aryRowID)
            {
                WRECOG_CharSet nRegID = WSKernel.CheckRowCharsetIDValidate(uRowID);
                if (nRegID > 0)
                    aryRegID.Add(nRegID);
            }
            return aryRegID.ToArray();
        }
    }
}
