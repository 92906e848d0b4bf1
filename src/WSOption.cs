/*
 * Describes one option entry: its id, caption, hosted WPF UserControl and an opaque lParam, plus a
 * flag that tracks whether its content was edited. Subclasses override OnApply, OnOK and
 * OnDefault, which do nothing in this base class. Listeners on OnContentModify learn when the
 * entry becomes modified.
 */
using System;
using System.Windows.Controls;

namespace WSBSystem
{
    public class WSOption
    {
        public delegate void EventContentModify(object sender, EventArgs e);
        public event EventContentModify OnContentModify;

        #region Mmebers

        Boolean m_bModify=false;
        Object m_lParam = null;
        OptionID m_UFuncID;
        String m_Caption=null;
        UserControl m_UserControl=null;

        #endregion

        #region Construct
        public WSOption(Object lParam)
        {
            m_lParam = lParam;
        }
        #endregion

        #region PublicProperties

        public Boolean IsModify
        {
            get { return this.m_bModify; }
            // Only an assignment of true raises OnContentModify, and it fires even when the flag
            // was already true; assigning false clears the flag without notifying anyone.
            set
            {
                this.m_bModify = value;
                if (value && OnContentModify != null)
                    OnContentModify(this, EventArgs.Empty);
            }
        }

        public object lParam
        {
            get { return this.m_lParam; }
            set { this.m_lParam = value; }
        }

        public OptionID UFuncID
        {
            get { return this.m_UFuncID; }
            set { this.m_UFuncID = value; }
        }
        #endregion    

        #region VirtualMethods
        public virtual void OnApply()
        {
        }

        public virtual void OnOK()
        {
        }

        public virtual void OnDefault()
        {
        }
        #endregion

        public String OptionCaption
        {
            get { return this.m_Caption; }
            set { this.m_Caption = value; }
        }
        /// <summary>
        /// Returns the caption so that list controls which display items through ToString show it;
        /// an unset caption gives null.
        /// </summary>
        public override String ToString()
        {
            return OptionCaption;
        }
        public UserControl OptionUI
        {
            get { return this.m_UserControl; }
            set { this.m_UserControl = value; }
        }
    }
};
