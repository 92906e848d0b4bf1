/*
 * WSBKernel card model: small working replacement for the card, its categories and fields, and
 * the special categories. Only the members that WSBSystem calls are here, with the name and
 * company that the card's display name is made of.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WSBKernel
{
    public class CateItem
    {
        public CateItem(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; set; }
        public string Name { get; set; }
    }

    public class CateList : List<CateItem>
    {
        public void AddCate(string id, string name)
        {
            Add(new CateItem(id, name));
        }
    }

    public class WSCard
    {
        private List<string> m_AttachmentFiles = new List<string>();

        public WSCard(CARD_USE_FOR useFor)
        {
            UserFor = useFor;
            CardID = "";
            CardStauts = CARD_STATUS.UNEDIT;
            Category = new CateList();
            Address = new List<string>();
            Web = new List<string>();
            EMail = new List<string>();
        }

        public string CardID { get; set; }
        public WCLabelID LabelID { get; set; }
        public CateList Category { get; private set; }
        public CARD_STATUS CardStauts { get; set; }
        public CARD_USE_FOR UserFor { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public List<string> Address { get; private set; }
        public List<string> Web { get; private set; }
        public List<string> EMail { get; private set; }
        public string Front_Pic { get; set; }
        public string Back_Pic { get; set; }
        public DateTime LastModifyTime { get; private set; }

        public CARD_SIDE_TYPE CardSideType
        {
            get { return string.IsNullOrEmpty(Back_Pic) ? CARD_SIDE_TYPE.CSTYPE_FRONT : CARD_SIDE_TYPE.CSTYPE_FRONTBACK; }
        }

        /// <summary>
        /// The display name: the name, else the company, else the first e-mail.
        /// </summary>
        public string Tag
        {
            get
            {
                if (!string.IsNullOrEmpty(Name))
                    return Name;
                if (!string.IsNullOrEmpty(Company))
                    return Company;
                return MailSent;
            }
        }

        public string MailSent
        {
            get { return EMail.Count > 0 ? EMail[0] : ""; }
        }

        /// <summary>
        /// Writes the card's values as a text file in the temp folder and gives its path.
        /// </summary>
        public string GeneralAttachmentText
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "card_" + Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllLines(path, Values().ToArray());
                m_AttachmentFiles.Add(path);
                return path;
            }
        }

        /// <summary>
        /// Deletes the files that GeneralAttachmentText wrote.
        /// </summary>
        public void RemoveAttmentFile()
        {
            foreach (string path in m_AttachmentFiles)
                File.Delete(path);
            m_AttachmentFiles.Clear();
        }

        public bool IsValidate()
        {
            return !string.IsNullOrEmpty(Front_Pic) || !string.IsNullOrEmpty(Back_Pic) || Values().Count > 0;
        }

        /// <summary>
        /// Two one-sided cards can be merged into one front-and-back card.
        /// </summary>
        public bool IsMergeable(WSCard other)
        {
            return other != null && other != this &&
                CardSideType == CARD_SIDE_TYPE.CSTYPE_FRONT && other.CardSideType == CARD_SIDE_TYPE.CSTYPE_FRONT;
        }

        public void PackExtraInfo()
        {
            LastModifyTime = DateTime.Now;
        }

        /// <summary>
        /// The card's values, one "label: value" line each.
        /// </summary>
        internal List<string> Values()
        {
            List<string> values = new List<string>();
            AddValue(values, "Name", Name);
            AddValue(values, "Company", Company);
            foreach (string mail in EMail)
                AddValue(values, "E-mail", mail);
            foreach (string address in Address)
                AddValue(values, "Address", address);
            foreach (string web in Web)
                AddValue(values, "Web", web);
            return values;
        }

        private static void AddValue(List<string> values, string label, string value)
        {
            if (!string.IsNullOrEmpty(value))
                values.Add(label + ": " + value);
        }
    }

    public class WSField
    {
        private WCFieldID m_FieldID;
        private string m_Value;

        public WSField(WCFieldCateID cate, int index)
        {
            m_FieldID = GetFieldID(cate, index);
        }

        public void SetValue(string value)
        {
            m_Value = value;
        }

        /// <summary>
        /// A distinct id per category and index (index below 256).
        /// </summary>
        public static WCFieldID GetFieldID(WCFieldCateID cate, int index)
        {
            return (WCFieldID)((int)cate * 0x100 + index);
        }
    }

    public static class WCSpecCategory
    {
        public static string ConvertID2String(WCSpecCate id)
        {
            return id.ToString();
        }

        public static bool IsRoot(string id)
        {
            return id == ConvertID2String(WCSpecCate.CI_ROOT);
        }

        public static bool IsRecycle(string id)
        {
            return id == ConvertID2String(WCSpecCate.CI_RECYCLE);
        }
    }
}
