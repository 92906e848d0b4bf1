/*
 * Exercises WSEvent on its own, with no system behind it: each Notify method is checked for which
 * event it raises and which arguments it carries. The cases cover wrapping one card into a list,
 * dropping a null card and an empty list, the sender, the ref flag of the close check, and the
 * direction of the edit-view messages.
 */
using System;
using System.Collections.Generic;
using WSBKernel;
using Xunit;

namespace WSBSystem.Tests
{
    /// <summary>
    /// Not in the WSSystem collection, since it builds only its own WSEvent and never sets the
    /// global system.
    /// </summary>
    public class EventTests
    {
        /// <summary>
        /// A new WSEvent for each test, so handlers attached in one test never fire in another.
        /// </summary>
        private WSEvent m_Event = new WSEvent();

        [Fact]
        public void CardNotificationsWrapOneCardAndSkipEmptyLists()
        {
            List<CardEventArgs> recoged = new List<CardEventArgs>();
            List<CardEventArgs> modified = new List<CardEventArgs>();
            List<CardEventArgs> deleted = new List<CardEventArgs>();
            m_Event.OnCardRecoged += (sender, e) => recoged.Add(e);
            m_Event.OnCardModify += (sender, e) => modified.Add(e);
            m_Event.OnCardDeleted += (sender, e) => deleted.Add(e);
            WSCard card = new WSCard(CARD_USE_FOR.CARD_USE_FOR_ADD);
            List<WSCard> cards = new List<WSCard> { card, new WSCard(CARD_USE_FOR.CARD_USE_FOR_ADD) };

            // One card with recognition ID 5 is expected to arrive as a one-element rCardList with
            // ulRecogID 5.
            m_Event.NotifyCardRecoged(this, card, 5);
            // The list overload is expected to pass the caller's list object itself; Assert.Same
            // below checks it is not copied.
            m_Event.NotifyCardModify(this, cards);
            // Assert.Single(modified) shows that this null card raised no OnCardModify, and
            // Assert.Empty(deleted) shows that the empty list raised no OnCardDeleted.
            m_Event.NotifyCardModify(this, (WSCard)null);
            m_Event.NotifyCardDelete(this, new List<WSCard>());

            Assert.Equal(new[] { card }, recoged[0].rCardList);
            Assert.Equal(5UL, recoged[0].ulRecogID);
            Assert.Same(cards, Assert.Single(modified).rCardList);
            Assert.Empty(deleted);
        }

        [Fact]
        public void EachNotifyPassesItsArguments()
        {
            CategoryChangeEventArgs category = null;
            CardCollectionChangeEventArgs collection = null;
            OptionModifyEventArgs option = null;
            SwitchModeEventArgs view = null;
            CardSelectChangeEventArgs selected = null;
            object senderSeen = null;
            m_Event.OnCategoryChange += (sender, e) => { category = e; senderSeen = sender; };
            m_Event.OnCardCollectionChange += (sender, e) => collection = e;
            m_Event.OnOptionModify += (sender, e) => option = e;
            m_Event.OnViewModeSwitch += (sender, e) => view = e;
            m_Event.OnCardSelectedChange += (sender, e) => selected = e;
            WSCard card = new WSCard(CARD_USE_FOR.CARD_USE_FOR_SET);

            m_Event.NotifyCategoryChange(this, "cate-1");
            m_Event.NotifyCardCollectionChange(this, card, CardCollectionArgActions.Delete_ACT);
            m_Event.NotifyOptionModify(this, OptionID.OPID_RECOG);
            m_Event.NotifySwitchView(this, ViewMode.VM_DETAIL, ViewMode.VM_LIST);
            m_Event.NotifyCardSelectedChange(this, card);

            // Only the category handler records the sender; it must be the object handed to
            // Notify.
            Assert.Same(this, senderSeen);
            Assert.Equal("cate-1", category.CategoryID);
            Assert.Same(card, collection.Card);
            Assert.Equal(CardCollectionArgActions.Delete_ACT, collection.action);
            Assert.Equal(OptionID.OPID_RECOG, option.OptID);
            Assert.Equal(ViewMode.VM_DETAIL, view.CurrentVM);
            Assert.Equal(ViewMode.VM_LIST, view.PreVM);
            // NotifySwitchView is given no edit command here, so Cmd is expected to be ECmd_NONE.
            Assert.Equal(EditCmd.ECmd_NONE, view.Cmd);
            Assert.Same(card, selected.rCard);
        }

        [Fact]
        public void CheckCloseAppCancelsOnlyWhenAHandlerCancels()
        {
            // With no handler attached, the ref flag keeps its false value.
            bool bCancel = false;
            m_Event.NotifyCheckCloseApp(ref bCancel);
            Assert.False(bCancel);

            // A handler that leaves bCloseCancel alone must not flip the flag.
            m_Event.OnCheckCloseApp += (sender, e) => { };
            m_Event.NotifyCheckCloseApp(ref bCancel);
            Assert.False(bCancel);

            // Handlers add up: the earlier no-op one stays attached, and this one setting
            // bCloseCancel is enough to make the call report true.
            m_Event.OnCheckCloseApp += (sender, e) => e.bCloseCancel = true;
            m_Event.NotifyCheckCloseApp(ref bCancel);
            Assert.True(bCancel);
        }

        [Fact]
        public void FieldToToolBarReachesTheToolBarListenersOnly()
        {
            EditViewEventArgs toToolBar = null;
            EditViewEventArgs toField = null;
            m_Event.OnMsgPassFieldtoToolBarofEdit += (sender, e) => toToolBar = e;
            m_Event.OnMsgPassToolBartoFieldofEdit += (sender, e) => toField = e;

            // "touch" and 3 are expected to come out as wParam and lParam.
            m_Event.NotifyPassEventFieldToToolBarofEdit(this, "touch", 3);

            Assert.Equal("touch", toToolBar.wParam);
            Assert.Equal(3, toToolBar.lParam);
            // The opposite direction, toolbar to field, must stay silent.
            Assert.Null(toField);
        }
    }
}
