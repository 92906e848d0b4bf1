/*
 * Holds shared runtime state: a flag that locks automatic scanning, one card data package, and a
 * pending list of recognition requests. Requests are appended with AddToRecoging and the oldest is
 * read with GetUnRecogParam. FinishRecogParam then finds a request by its RecogID and moves it
 * from the pending list to the finished list.
 */
using System.Collections.Generic;
using WSBKernel;


namespace WSBSystem
{
	/// <summary>
	/// 管理目前正在執行的系統資料
	/// </summary>
    public class WCGlobalObject
    {
        private bool m_bIsLockAutoScan;
        public bool IsLockAutoScan
        {
            get { return m_bIsLockAutoScan; }
            set { m_bIsLockAutoScan = value; }
        }

        public WCGlobalObject()
        {
            IsLockAutoScan = false;
        }

        private WSDataPackage m_CardPackage = new WSDataPackage();
        public WSDataPackage CardCollection
        {
            get { return m_CardPackage; }
        }

        private List<XRecogParam> RecogingList = new List<XRecogParam>();
        private List<XRecogParam> RecogedList = new List<XRecogParam>();
        public void AddToRecoging(XRecogParam aParam)
        {
            RecogingList.Add(aParam);
        }

        public int RecogingCount
        {
            get 
            {
                return RecogingList.Count;
            }
        }

        /// <summary>
        /// Returns the oldest pending request without removing it, so repeated calls return the
        /// same one until FinishRecogParam is called; returns null when none are pending.
        /// </summary>
        public XRecogParam GetUnRecogParam()
        {
            if (RecogingList.Count > 0)
                return RecogingList[0];
            return null;
        }

        public void FinishRecogParam(XRecogParam aParam)
        {
            foreach (XRecogParam aObjParam in RecogingList)
            {
                if (aObjParam.RecogID == aParam.RecogID)
                {
                    // The break right after Remove is required, since continuing a foreach over a
                    // list that has just changed would throw.
                    RecogingList.Remove(aObjParam);
                    RecogedList.Add(aObjParam);
                    break;
                }
            }
        }
    }
}
