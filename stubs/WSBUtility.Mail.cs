/*
 * WSBUtility mail: plain stand-in for the system's MAPI mail client, a host program that is not
 * rebuilt here. MapiInter.ShowDialog stands in for the compose window: it writes the message it
 * was handed to standard output and returns true.
 */
using System;
using System.Collections.Generic;

namespace WSBUtility
{
    public class MailRecipient
    {
        public enum MailRecipientType
        {
            MAPI_TO = 1,
            MAPI_CC,
            MAPI_BCC
        }

        public string _displayName;
        private string m_Address;
        private MailRecipientType m_Type;

        public MailRecipient(string address, string displayName, MailRecipientType type)
        {
            m_Address = address;
            _displayName = displayName;
            m_Type = type;
        }

        public override string ToString()
        {
            return m_Type + ": " + _displayName + " <" + m_Address + ">";
        }
    }

    public class MailAttachment
    {
        private string m_Path;

        public MailAttachment(string path)
        {
            m_Path = path;
        }

        internal string Path
        {
            get { return m_Path; }
        }
    }

    public class MapiInter
    {
        private string m_Subject;
        private string m_Body;
        private List<MailAttachment> m_Attachments;
        private List<MailRecipient> m_Recipients;

        public MapiInter(string subject, string body, List<MailAttachment> attachments, List<MailRecipient> recipients)
        {
            m_Subject = subject;
            m_Body = body;
            m_Attachments = attachments;
            m_Recipients = recipients;
        }

        public bool ShowDialog()
        {
            Console.WriteLine("Mail: " + m_Subject);
            foreach (MailRecipient recipient in m_Recipients)
                Console.WriteLine(recipient);
            foreach (MailAttachment attachment in m_Attachments)
            {
                if (!string.IsNullOrEmpty(attachment.Path))
                    Console.WriteLine("Attachment: " + attachment.Path);
            }
            Console.WriteLine(m_Body);
            return true;
        }
    }
}
