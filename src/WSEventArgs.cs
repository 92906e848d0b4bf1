/*
 * Declares the payload classes that WSEvent's Notify methods fill and hand to handlers, one class
 * per kind of event. Except CardEventArgs, which wraps private fields in properties, they expose
 * public mutable fields. A handler can therefore write into the payload and the raiser can read
 * the result afterward, as NotifyCheckCloseApp does with the cancel flag.
 */
using System;
using System.Collections.Generic;
using WSBKernel;
using WCSQLDB;

namespace WSBSystem
{
    /// <summary>
    /// 程序关闭事件参数
    /// </summary>
    public class CheckCloseAppEventArgs : EventArgs
    {
        /// <summary>
        /// A handler sets this to true to veto closing, and NotifyCheckCloseApp copies a true value
        /// into its caller's ref flag.
        /// </summary>
        public Boolean bCloseCancel = false;
    }
    /// <summary>
    /// 项目改变事件参数
    /// </summary>
    public class ProjectChangeEventArgs : EventArgs
    {
        public WCProject CurProject = null;
    }
    /// <summary>
    /// 类别改变事件参数
    /// </summary>
    public class CategoryChangeEventArgs : EventArgs
    {
        public String CategoryID;
    }
    /// <summary>
    /// 名片集合发生改变事件参数
    /// </summary>
    public class CardCollectionChangeEventArgs : EventArgs
    {
        public WSCard Card;
        public CardCollectionArgActions action;
    }

    public class UserDefineModifyEventArgs : EventArgs
    {
        public List<WCUserDefine> rValidateList=null;
    }
    /// <summary>
    /// 编辑视图改变事件参数
    /// </summary>
    public class EditViewEventArgs : EventArgs
    {
        public Object wParam;
        public Object lParam;
    }

    public class CardEventArgs : EventArgs
    {
        /// <summary>
        /// Both backing fields start at null and 0. WSEvent always assigns the list before raising,
        /// and it sets the id only for recognition and insert events.
        /// </summary>
        private List<WSCard> m_rCardList=null;
        private UInt64 m_ulRecogID=0;
        /// <summary>
        /// 名片集合
        /// </summary>
        public List<WSCard> rCardList
        {
            get { return this.m_rCardList; }
            set { this.m_rCardList = value; }
        }
        /// <summary>
        /// 识别方式，根据识别方式，数据层可以采取不同的处理方式.具体定义请查看CardRecogMethod.cs.
        /// </summary>
        public UInt64 ulRecogID
        {
            get { return this.m_ulRecogID; }
            set { this.m_ulRecogID = value; }
        }
    }
    /// <summary>
    /// 可选项改变事件
    /// </summary>
    public class OptionModifyEventArgs : EventArgs
    {
        public OptionID OptID;
    }
    /// <summary>
    /// 视图切换事件
    /// </summary>
    public class SwitchModeEventArgs : EventArgs
    {
        public ViewMode CurrentVM;
        public ViewMode PreVM;
        public EditCmd Cmd;
    }
    /// <summary>
    /// 数据库请求获取名片记录读取事件
    /// </summary>
    public class GetCardEventArgs : EventArgs
    {
        public Guid CommandID;
        public SQLCommandState state;
        public WSCard m_Card;
    }

    public class CardSelectChangeEventArgs : EventArgs
    {
        /// <summary>
        /// May be null, because NotifyCardSelectedChange passes its card through without a check.
        /// </summary>
        public WSCard rCard;
    }
    public class CmdReciveEventArgs:EventArgs
    {
        /// <summary>
        /// ID selects the command; Param and lParam hold whatever the matching WSCommand method
        /// supplied, for example the ViewMode and EditCmd for a view switch.
        /// </summary>
        public CMDID ID;
        public object Param;
        public object lParam;

    }
}
