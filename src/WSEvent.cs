/*
 * Acts as the application's publish/subscribe hub: components subscribe to the public events, and
 * other components raise those events through the matching Notify methods instead of calling each
 * other directly. Each Notify method packs its arguments into an EventArgs object and invokes the
 * event only when at least one handler is attached, so raising an event with no subscribers does
 * nothing. Handlers run synchronously on the caller's thread, in subscription order, before the
 * Notify call returns. The single-card notifications wrap the card in a one-element list, so
 * handlers always read CardEventArgs.rCardList.
 */
using System;
using System.Windows;
using System.Collections;
using System.Linq;
using System.Windows.Controls;

namespace WSBSystem
{
    public class WSEvent
    {
        
        /// <summary>
        /// Each delegate fixes the argument type its events carry, so a handler must match that
        /// signature exactly to subscribe.
        /// </summary>
        public delegate void EventCard(object sender,CardEventArgs e);
        public delegate void EventProjectChange(object sender, ProjectChangeEventArgs e);
        public delegate void EventGetCard(object sender, GetCardEventArgs e);
        public delegate void EventOptionModify(object sender, OptionModifyEventArgs e);
        public delegate void EventSwitchModeChange(object sender, SwitchModeEventArgs e);
        public delegate void EventCardSelectedChange(object sender, CardSelectChangeEventArgs e);
        public delegate void EventCmdRecive(object sender, CmdReciveEventArgs e);
        public delegate void EventPassInEdit(object sender, EditViewEventArgs e);
        public delegate void EventPassImageToFieldInEdit(object sender, EditViewEventArgs e);
        public delegate void EventUserDefineModify(object sender, UserDefineModifyEventArgs e);
        public delegate void EventListViewReload(object sender, System.EventArgs e);
        public delegate void EventListViewColumnSave(object sender, System.EventArgs e);
        public delegate void EventCategoryChange(object sender, CategoryChangeEventArgs e);
        public delegate void EventCardCollectionChange(object sender, CardCollectionChangeEventArgs e);
        public delegate void EventCheckCloseApp(object sender, CheckCloseAppEventArgs e);

        #region Eventid

        public enum EventID : int
        {
            EvID_RECORD_UPDATE = 1,
            EvID_RECORD_LIST_UPDATE = 2
        }

        #endregion

        #region Event
        //目前專案變更通知
        public event EventProjectChange OnCurrProjectChange;
        //插入卡片
        public event EventCard OnCardInserted;
        //卡片辨識完成通知
        public event EventCard OnCardRecoged;
        //刪除卡片通知
        public event EventCard OnCardDeleted;
        //修改卡片訊息的通知
        public event EventCard OnCardModify;
        //其他工具欄用來控制介面捲動跳到所想要選取的卡片
        public event EventGetCard OnGetCard;
        //系統參數修改通知
        public event EventOptionModify OnOptionModify;
        //通知各相關物件更新分類數字
        public event EventHandler   OnUpdateAllCategoryNumber;
        //切換介面模式頁面
        public event EventSwitchModeChange OnViewModeSwitch;
        //卡片選取狀態改變事件
        public event EventCardSelectedChange OnCardSelectedChange;
        //某命令事件
        public event EventCmdRecive OnCmdRecive;
        //Get pass message from MainFrm to Edit View of FieldOneView
        public event EventPassInEdit OnMsgPassFieldtoImageofEdit;
        //Get pass message from MainFrm to Image View of FieldOneView
        public event EventPassInEdit OnMsgPassImagetoFieldofEdit;
        //Pass tag text from DispOneView to Edit View of FieldOneView
        public event EventPassInEdit OnMsgPassTagtoFieldofEdit;
        //Pass tag text from FieldOneView to Tag View of DispOneView
        public event EventPassInEdit OnMsgPassFieldtoTagofEdit;
        //Trace to ToolBar btn.
        public event EventPassInEdit OnMsgPassToolBartoFieldofEdit;
        //Touch Mouse Event pass to ToolBar
        public event EventPassInEdit OnMsgPassFieldtoToolBarofEdit;
        //Event when user define
        public event EventUserDefineModify OnUserDefineModify;
        //Listview reload
        public event EventListViewReload OnListViewReload;
        //公用選項變更
        public event System.EventHandler OnGeneralOptionModify;
        //通知ListView將目前欄位寬度記錄在option
        public event EventListViewColumnSave OnListViewColumnSave;
        //分類職變更
        public event EventCategoryChange OnCategoryChange;
        //卡片集合變更
        public event EventCardCollectionChange OnCardCollectionChange;

        /// <summary>
        /// Used as a pair at shutdown: NotifyCheckCloseApp lets handlers veto, and NotifyCloseApp
        /// carries no data beyond the sender.
        /// </summary>
        public event EventCheckCloseApp OnCheckCloseApp;
        public event System.EventHandler OnCloseApp;

        #endregion
        #region Member

        ArrayList m_aryPage = new ArrayList();

        #endregion
        #region Fuction

        public WSEvent()
        {
        
        }

        /// <summary>
        /// The ref flag is only ever set to true here and never cleared, so the caller should start
        /// it at false, and a veto already in the flag survives. All handlers share one args
        /// object, so a later handler can overwrite bCloseCancel; only the value left after the
        /// last handler counts.
        /// </summary>
        public void NotifyCheckCloseApp(ref bool bCancel)
        {
            if (OnCheckCloseApp != null)
            {
                CheckCloseAppEventArgs e = new CheckCloseAppEventArgs();
                // Each check starts un-cancelled, whatever value the caller's flag already holds.
                e.bCloseCancel = false;
                OnCheckCloseApp(this, e);
                if (e.bCloseCancel == true)
                    bCancel = true;
            }
        }
        public void NotifyCloseApp()
        {
            if (OnCloseApp != null)
            {
                OnCloseApp(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// aCard is not checked for null; act tells handlers what kind of change Card went through.
        /// </summary>
        public void NotifyCardCollectionChange(object sender, WSBKernel.WSCard aCard, CardCollectionArgActions act )
        {
            if (OnCardCollectionChange != null)
            {
                CardCollectionChangeEventArgs e = new CardCollectionChangeEventArgs();
                e.action = act;
                e.Card = aCard;
                OnCardCollectionChange(sender, e);
            }
        }
        public void NotifyCategoryChange(object sender, string CategoryID)
        {
            if (OnCategoryChange != null)
            {
                CategoryChangeEventArgs Cevent = new CategoryChangeEventArgs();
                Cevent.CategoryID = CategoryID;
                OnCategoryChange(sender, Cevent);
            }
        }
        /// <summary>
        /// Sends null instead of an EventArgs instance, so handlers must not dereference e;
        /// NotifyListViewReload and NotifyGeneralOptionModify do the same.
        /// </summary>
        public void NotifyListViewColumnSave(object sender)
        {
            if (OnListViewColumnSave != null)
            {
                OnListViewColumnSave(sender, null);
            }
        }
        /// <summary>
        /// A null card is dropped before any handler sees it. Otherwise the card is wrapped in a
        /// new one-element list, so deletion handlers iterate rCardList whether one card or many
        /// were removed.
        /// </summary>
        public void NotifyCardDelete(object sender, WSBKernel.WSCard rCard)
        {
            if (rCard == null) return;
            if (OnCardDeleted != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = new System.Collections.Generic.List<WSBKernel.WSCard>();
                e.rCardList.Add(rCard);
                OnCardDeleted(sender, e);
                
            }
            
        }
        /// <summary>
        /// The caller's list is handed to handlers as is, not copied, so changes a handler makes to
        /// it are visible to the caller. An empty list is ignored, and a null list throws
        /// NullReferenceException at the Count check.
        /// </summary>
        public void NotifyCardDelete(object sender, System.Collections.Generic.List<WSBKernel.WSCard> rList)
        {
            if (rList.Count == 0) return;
            if (OnCardDeleted != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = rList;
                OnCardDeleted(sender, e);
            }
        }
        public void NotifyListViewReload(object sender)
        {
            if (OnListViewReload != null)
            {
                OnListViewReload(sender, null);
            }
        }
        public void NotifyCardModify(object sender, WSBKernel.WSCard rCard)
        {
            if (rCard == null) return;
            if (OnCardModify != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = new System.Collections.Generic.List<WSBKernel.WSCard>();
                e.rCardList.Add(rCard);
                OnCardModify(sender, e);
            }
        }
        /// <summary>
        /// Follows the same contract as the list overload of NotifyCardDelete: an empty list is
        /// skipped, and the list instance is shared with handlers.
        /// </summary>
        public void NotifyCardModify(object sender, System.Collections.Generic.List<WSBKernel.WSCard> rList)
        {
            if (rList.Count == 0) return;
            if (OnCardModify != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = rList;
                OnCardModify(sender, e);
            }
        }
        /// <summary>
        /// ulRegID travels in ulRecogID so handlers can react differently depending on how the card
        /// was recognised.
        /// </summary>
        public void NotifyCardRecoged(object sender,WSBKernel.WSCard rCard, ulong ulRegID)
        {
            if (rCard == null) return;
            if (OnCardRecoged != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = new System.Collections.Generic.List<WSBKernel.WSCard>();
                e.rCardList.Add(rCard);
                e.ulRecogID = ulRegID;
                OnCardRecoged(sender, e);
            }
        }
        /// <summary>
        /// Three overloads feed the same OnCardInserted event: one with a recognition id, one with
        /// a single card and id 0, and one with a list and id 0.
        /// </summary>
        public void NotifyCardInserted(object sender, WSBKernel.WSCard rCard, ulong ulRegID)
        { 
            if(rCard == null ) return;
            if(OnCardInserted != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = new System.Collections.Generic.List<WSBKernel.WSCard>();
                e.rCardList.Add(rCard);
                e.ulRecogID = ulRegID;
                OnCardInserted(sender,e);
            }
        }
        public void NotifyCardInserted(object sender, WSBKernel.WSCard rCard)
        {
            if (rCard == null) return;
            if (OnCardInserted != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = new System.Collections.Generic.List<WSBKernel.WSCard>();
                e.rCardList.Add(rCard);
                // Inserts that come without a recognition id report 0, which is also the
                // property's default value.
                e.ulRecogID = 0;
                OnCardInserted(sender, e);
            }
        }
        public void NotifyCardInserted(object sender, System.Collections.Generic.List<WSBKernel.WSCard> rList)
        {
            if (rList.Count == 0) return;
            if (OnCardInserted != null)
            {
                CardEventArgs e = new CardEventArgs();
                e.rCardList = rList;
                e.ulRecogID = 0;
                if (OnCardInserted != null)
                {
                    OnCardInserted(sender, e);
                }
            }
        }
        /// <summary>
        /// project is passed through as CurProject without a null check, so handlers may receive
        /// null.
        /// </summary>
        public void NotifyCurrentProjectChange(object sender, WCProject project)
        {
            if (OnCurrProjectChange != null)
            {
                ProjectChangeEventArgs e = new ProjectChangeEventArgs();
                e.CurProject = project;
                OnCurrProjectChange(sender, e);
            }
        }
        public void NotifyGeneralOptionModify(object sender)
        {
            if (OnGeneralOptionModify != null)
            {
                OnGeneralOptionModify(sender, null);
            }
        }
        /// <summary>
        /// The list reference becomes rValidateList unchanged, and a null list reaches handlers as
        /// null.
        /// </summary>
        public void NotifyUserDefineModify(object sender, System.Collections.Generic.List<WCUserDefine> rValidateUserDefine)
        {
            if (OnUserDefineModify != null)
            {
                UserDefineModifyEventArgs e = new UserDefineModifyEventArgs();

                e.rValidateList = rValidateUserDefine;
                OnUserDefineModify(sender, e);
            }
        }
        /// <summary>
        /// The six pass-through methods differ only in the event they raise; wParam and lParam are
        /// opaque objects whose meaning the sending and receiving views must agree on.
        /// </summary>
        public void NotifyPassEventToolBarToFieldofEdit(object sender, object wParam, object lParam)
        {
            if (OnMsgPassToolBartoFieldofEdit != null)
            {
                EditViewEventArgs e = new EditViewEventArgs();
                e.wParam = wParam;
                e.lParam = lParam;
                OnMsgPassToolBartoFieldofEdit(sender, e);
            }
        }
        public void NotifyPassEventFieldToToolBarofEdit(object sender, object wParam, object lParam)
        {
            if (OnMsgPassFieldtoToolBarofEdit != null)
            {
                EditViewEventArgs e = new EditViewEventArgs();
                e.wParam = wParam;
                e.lParam = lParam;
                OnMsgPassFieldtoToolBarofEdit(sender, e);
            }
        }
        public void NotifyPassEventImageToFieldofEdit(object sender, object wParam, object lParam)
        {
            if (OnMsgPassImagetoFieldofEdit != null)
            {
                EditViewEventArgs e = new EditViewEventArgs();
                e.wParam = wParam;
                e.lParam = lParam;
                OnMsgPassImagetoFieldofEdit(sender,e);
            }
        }
        public void NotifyPassEventFieldToImageofEdit( object sender, object wParam, object lParam)
        {
            if (OnMsgPassFieldtoImageofEdit != null)
            {
                EditViewEventArgs e = new EditViewEventArgs();
                e.wParam = wParam;
                e.lParam = lParam;
                OnMsgPassFieldtoImageofEdit(sender, e);
            }
        }
        public void NotifyPassEventFieldToTagofEdit(object sender, object wParam, object lParam)
        {
            if (OnMsgPassFieldtoTagofEdit != null)
            {
                EditViewEventArgs e = new EditViewEventArgs();
                e.wParam = wParam;
                e.lParam = lParam;
                OnMsgPassFieldtoTagofEdit(sender, e);
            }
        }
        public void NotifyPassEventTagToFieldofEdit(object sender, object wParam, object lParam)
        {
            if (OnMsgPassTagtoFieldofEdit != null)
            {
                EditViewEventArgs e = new EditViewEventArgs();
                e.wParam = wParam;
                e.lParam = lParam;
                OnMsgPassTagtoFieldofEdit(sender, e);
            }
        }
        /// <summary>
        /// Forwards the caller's EventArgs object unchanged, unlike most methods here, which build
        /// their own.
        /// </summary>
        public void NotifyUpdateAllCategoryNumber( object sender,EventArgs e)
        {
            if( OnUpdateAllCategoryNumber != null)
            {
                OnUpdateAllCategoryNumber(sender, e);
            }
        }

        public void NotifyOptionModify(object sender, OptionID nOptID)
        {
            if (OnOptionModify != null)
            {
                OptionModifyEventArgs e = new OptionModifyEventArgs();
                e.OptID = nOptID;
                OnOptionModify(sender, e);
            }
        }

        /// <summary>
        /// CommandID and state let a listener match this record to the database request that
        /// produced it and read that request's SQLCommandState.
        /// </summary>
        public void NotifyGetCard(object sender, System.Guid CommandID, WSBKernel.WSCard aCard, WCSQLDB.SQLCommandState state)
        {
            if (OnGetCard != null)
            {
                GetCardEventArgs e = new GetCardEventArgs();
                e.m_Card = aCard;
                e.CommandID = CommandID;
                e.state = state;
                OnGetCard(sender, e);
            }
        }

        /// <summary>
        /// eCmd defaults to EditCmd.ECmd_NONE, so callers that only change the view can leave it
        /// out; both the new and the previous mode are sent so handlers can act on the transition.
        /// </summary>
        public void NotifySwitchView(object sender, ViewMode CurrentvMode, ViewMode PreVMode, EditCmd eCmd = EditCmd.ECmd_NONE)
        {
            if (OnViewModeSwitch != null)
            {
                SwitchModeEventArgs e = new SwitchModeEventArgs();
                e.CurrentVM = CurrentvMode;
                e.PreVM = PreVMode;
                e.Cmd = eCmd;
                OnViewModeSwitch(sender, e);
            }
        }

        /// <summary>
        /// rCard is not checked for null, so a null card reaches handlers unchanged, including when
        /// RunLoopCollectCard gets null back from the collection.
        /// </summary>
        public void NotifyCardSelectedChange(object sender, WSBKernel.WSCard rCard)
        {
            if (OnCardSelectedChange != null)
            {
                CardSelectChangeEventArgs e = new CardSelectChangeEventArgs();
                e.rCard = rCard;
                OnCardSelectedChange(sender, e);
            }
        }


        /// <summary>
        /// Serves as the single channel for every command WSCommand raises. Param and lParam are
        /// untyped, so each handler must check ID before casting them.
        /// </summary>
        public void NotifyCommand(object sender, CMDID nid, object CmdParam, object lParam)
        {
            if (OnCmdRecive != null)
            {
                CmdReciveEventArgs e = new CmdReciveEventArgs();
                e.ID = nid;
                e.Param = CmdParam;
                e.lParam = lParam;
                OnCmdRecive(sender, e);
            }
        }
        #endregion
    }
    



}
