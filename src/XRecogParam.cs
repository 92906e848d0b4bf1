/*
 * Carries one recognition request and its result. It holds the front and back image files with
 * their charsets, the target category and label, and a RecogID by which WCGlobalObject matches
 * requests. It also holds fields for the card ID, a success flag and a WSCard.
 */
using WSBKernel;

namespace WSBSystem
{
    public class XRecogParam
    {
        private string m_csFrontFile;
        public string FrontFile
        {
            get { return m_csFrontFile; }
            set { m_csFrontFile = value; }
        }
        private string m_csBackFile;
        public string BackFile
        {
            get { return m_csBackFile; }
            set { m_csBackFile = value; }
        }
        private WRECOG_CharSet m_nFrontCharset;
        public WRECOG_CharSet FrontCharset
        {
            get { return m_nFrontCharset; }
            set { m_nFrontCharset = value; }
        }
        private WRECOG_CharSet m_nBackCharset;
        public WRECOG_CharSet BackCharset
        {
            get { return m_nBackCharset; }
            set { m_nBackCharset = value; }
        }
        private string m_csCateID;
        public string CateID
        {
            get { return m_csCateID; }
            set { m_csCateID = value; }
        }
        private WCLabelID _LabelID;
        public WCLabelID LabelID
        {
            get { return _LabelID; }
            set { _LabelID = value; }
        }

        /// <summary>
        /// WCGlobalObject.FinishRecogParam finds pending requests by this value, so requests in the
        /// pending list need distinct IDs; the constructor leaves it at 0.
        /// </summary>
        private ulong m_nRecogID;
        public ulong RecogID
        {
            get { return m_nRecogID; }
            set { m_nRecogID = value; }
        }

        private string m_csCardID;
        public string CardID
        {
            get { return m_csCardID; }
            set { m_csCardID = value; }
        }
        /// <summary>
        /// Defaults are not successful, RecogID 0, and IsInsertToDB true until a caller clears it.
        /// </summary>
        public XRecogParam()
        {
            Success = false;
            RecogID = 0;
            IsInsertToDB = true;
        }

        private bool m_bSuccess;
        public bool Success
        {
            get{ return m_bSuccess;}
            set{ m_bSuccess = value;}
        }

        private WSCard _Card;
        public WSCard Card
        {
            get { return _Card; }
            set { _Card = value; }
        }
        private bool _IsInsertToDB;
        /// <summary>
        /// 強制直接更新到DB
        /// </summary>
        public bool IsInsertToDB
        {
            get { return _IsInsertToDB; }
            set { _IsInsertToDB = value; }
        }
    }
}
