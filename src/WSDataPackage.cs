/*
 * Keeps the cards of the current view and the user's position in them. It holds an observable card
 * collection, a sorted view of it supplied from outside through SortedCardCollection, the current
 * card, the selected cards, and the label and category that decide which arriving cards are shown.
 * Next and Last walk the sorted view, so they need it set and a current card present. Add, Update,
 * Delete and Insert change the underlying collection. When the selection is replaced through
 * SetSelectCards, UpdateSelectStatus recomputes the flags that tell which card commands can be
 * offered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WSBKernel;
using WCSQLDB;
using System.Windows.Controls;
using WSBUtility;

namespace WSBSystem
{
    public class WSDataPackage
    {
        /// <summary>
        /// Starts with an empty collection and selection, no current card or category, the
        /// WC_LABEL_OUT label and search mode off; SortedCardCollection stays null until it is
        /// assigned.
        /// </summary>
        public WSDataPackage()
        {
            m_SelectCards = new List<WSCard>();
            m_CurrentCard = null;
            m_CardCollection = new ObservableCollection<WSCard>();
            m_CurrentCate = null;
            m_CurrentLabel = WCLabelID.WC_LABEL_OUT;

            m_MouseOverCate = null;
            m_vMoveCard = new List<WSCard>();

            m_bSearch = false;
        }

        public void Initial()
        {
            WSSystem.GetSystem().GetEvent().OnGetCard += new WSEvent.EventGetCard(WSDataPackage_OnGetCard);
        }
        private void WSDataPackage_OnGetCard(object sender, GetCardEventArgs e)
        {
        }
        ~WSDataPackage()
        {
            m_SelectCards = null;
            m_CardCollection = null;
            m_vMoveCard = null;
        }

        public void SetSearch(bool bSearch)
        {
            m_bSearch = bSearch;
        }
        /// <summary>
        /// Empties the cards, the selection and the move list and resets the query ID. It keeps the
        /// label, the category, search mode and the sorted view reference.
        /// </summary>
        public void Clear()
        {
            m_SelectCards.Clear();
            m_CurrentCard = null;
            if (m_CardCollection != null)
                m_CardCollection.Clear();
            m_QueryID = Guid.Empty;

            m_vMoveCard.Clear();
        }
        public ItemCollection SortedCardCollection
        {
            get { return m_SortedCardCollection; }
            set { m_SortedCardCollection = value; }
        }
        /// <summary>
        /// Searches the sorted view by CardID for the current card and returns its position, or -1
        /// when it is not in the view. It needs a current card and an assigned sorted view.
        /// </summary>
        public int GetCurrentCardIndex()
        {
            int nIndex = 0;
            foreach (WSCard aCard in SortedCardCollection)
            {
                if (m_CurrentCard.CardID == aCard.CardID)
                    return nIndex;
                nIndex++;
            }
            return -1;
        }

        public int GetCount()
        {
            return m_SortedCardCollection.Count;
        }

        /// <summary>
        /// Moves to the card after the current one in sorted order and makes it the only selected
        /// card. At the end of the view, or when the current card is not found, nothing changes:
        /// with five cards and the current one at index 4, the current card is returned as it is.
        /// </summary>
        public WSCard Next()
        {
            int nIndex = GetCurrentCardIndex();
            if (nIndex >= 0)
            {
                if (nIndex + 1 < SortedCardCollection.Count)
                {
                    m_CurrentCard = (WSCard)SortedCardCollection[nIndex + 1];
                    m_SelectCards.Clear();
                    m_SelectCards.Add(m_CurrentCard);
                }
            }
            return m_CurrentCard;
        }
        /// <summary>
        /// Works like Next but toward the start; from index 0, or when the current card is missing
        /// (-1), the current card stays.
        /// </summary>
        public WSCard Last()
        {
            int nIndex = GetCurrentCardIndex();
            if (nIndex > 0)
            {
                if (nIndex - 1 < SortedCardCollection.Count)
                {
                    m_CurrentCard = (WSCard)SortedCardCollection[nIndex - 1];
                    m_SelectCards.Clear();
                    m_SelectCards.Add(m_CurrentCard);
                }
            }
            return m_CurrentCard;
        }

        /// <summary>
        /// Does nothing in search mode. Otherwise a card is shown when its label matches the
        /// current label or the current category is the recycle category. Under the root or recycle
        /// category it is added directly; under any other category it is added only if one of its
        /// categories has the current category's ID. A current category must be set, since its ID
        /// is read here.
        /// </summary>
        public void Add(WSCard aCard)
        {
            if (m_bSearch == false)
            {
                if (aCard.LabelID == m_CurrentLabel ||
                    WCSpecCategory.IsRecycle(m_CurrentCate.ID))
                {
                    if (WCSpecCategory.IsRoot(m_CurrentCate.ID) ||
                        WCSpecCategory.IsRecycle(m_CurrentCate.ID))
                    {
                        CardCollection.Add(aCard);
                    }
                    else
                    {
                        for (int nCateIndex = 0; nCateIndex < aCard.Category.Count; nCateIndex++)
                        {
                            if (aCard.Category[nCateIndex].ID == m_CurrentCate.ID)
                            {
                                CardCollection.Add(aCard);
                                break;
                            }
                        }
                    }
                }
            }
        }
        internal void BackupSelectedCards(ref List<WSCard> vCard)
        {
            if (vCard != null)
            {
                foreach (WSCard card in m_SelectCards)
                {
                    vCard.Add(card);
                }
            }
        }
        /// <summary>
        /// Replaces the card with the same CardID at the same position, keeping the list order, and
        /// returns whether a match was found. The selection list is copied before the change and
        /// reassigned after it, so the selection ends as it was before the replacement. The break
        /// right after changing the collection is required, since continuing the foreach would
        /// throw.
        /// </summary>
        public bool Update(WSCard aCard)
        {
            bool bRet = false;
            int nIndex = 0;
            List<WSCard> aTempCards = new List<WSCard>();

            BackupSelectedCards(ref aTempCards);
            foreach (WSCard selCard in CardCollection)
            {
                if (aCard.CardID == selCard.CardID)
                {
                    CardCollection.RemoveAt(nIndex);
                    CardCollection.Insert(nIndex, aCard);
                    bRet = true;
                    break;
                }
                nIndex++;
            }
            m_SelectCards = aTempCards;
            return bRet;
        }
        /// <summary>
        /// Removes the card and makes the card that now sits at the deleted position current:
        /// deleting index 2 of five selects the former index 3. When the last card was deleted, the
        /// new last card is chosen, and an emptied collection leaves no current card. In every
        /// successful case the selection becomes just that card, or empty.
        /// </summary>
        public bool Delete(WSCard aCard)
        {
            int nIndex = 0;
            int nSelCardIndex = 0;
            foreach (WSCard selCard in CardCollection)
            {
                if (selCard.CardID == aCard.CardID)
                {
                    nIndex = nSelCardIndex;
                    break;
                }
                nSelCardIndex++;
            }
            
            // Remove matches by the collection's equality for WSCard, while the index above is
            // found by CardID; if nothing matches by CardID, the index stays 0.
            if (CardCollection.Remove(aCard))
            {
                m_SelectCards.Remove(aCard);
                if (nIndex < CardCollection.Count)
                {
                    m_CurrentCard = CardCollection[nIndex];
                    m_SelectCards.Clear();
                    m_SelectCards.Add(m_CurrentCard);
                }
                else
                {
                    if (CardCollection.Count - 1 >= 0)
                    {
                        m_CurrentCard = CardCollection[CardCollection.Count - 1];
                        m_SelectCards.Clear();
                        m_SelectCards.Add(m_CurrentCard);
                    }
                    else
                    {
                        m_CurrentCard = null;
                        m_SelectCards.Clear();
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Inserts without the label and category filtering that Add applies.
        /// </summary>
        public void Insert(int index, WSCard aCard)
        {
            CardCollection.Insert(index, aCard);
        }

        public ObservableCollection<WSCard> CardCollection
        {
            get { return m_CardCollection; }
        }

        /// <summary>
        /// Appends to the caller's list, so rCard must not be null.
        /// </summary>
        public void GetCollectionCards(ref List<WSCard> rCard)
        {
            foreach (WSCard card in CardCollection)
            {
                rCard.Add(card);
            }
        }
        /// <summary>
        /// Returns a new list, so callers can change it without changing the selection.
        /// </summary>
        public List<WSCard> GetSelectCards()
        {
            List<WSCard> aTempCards = new List<WSCard>();
            foreach (WSCard card in m_SelectCards)
            {
                aTempCards.Add(card);
            }
            return aTempCards;
        }
        public WSCard GetCurrentCard()
        {
            return m_CurrentCard;
        }
        /// <summary>
        /// Accepts the selection only if every card's CardID occurs in the collection; otherwise it
        /// returns false and leaves the selection unchanged. The caller's list itself becomes the
        /// selection. The current card changes only when index is below the list's length, and the
        /// command flags are always recomputed.
        /// </summary>
        public bool SetSelectCards(List<WSCard> vCard, int index)
        {
            bool flag = false;
            foreach (WSCard card in vCard)
            {
                flag = false;
                foreach (WSCard cd in CardCollection)
                {
                    if (card.CardID == cd.CardID)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    return false;
                }
            }
            m_SelectCards = vCard;
            if(index < m_SelectCards.Count)
                m_CurrentCard = m_SelectCards[index];
            UpdateSelectStatus();
            return true;
        }
        public void SetCurrentLabel(WCLabelID aLabelID)
        {
            m_CurrentLabel = aLabelID;
        }
        public WCLabelID GetCurrentLabel()
        {
            return m_CurrentLabel;
        }
        public void SetCurrentCategory(CateItem itCate)
        {
            m_CurrentCate = itCate;
        }
        public CateItem GetCurrentCategory()
        {
            return m_CurrentCate;
        }
        /// <summary>
        /// 目前新增名片時預設會有的分類ＩＤ
        /// </summary>
        /// <returns>ＩＤ</returns>
        public string GetCurrentAddCategoryID()
        {
            // Under WC_LABEL_OUT, the categories CI_BUSINESS_OTHERS and CI_HOME_ADDRESS map to
            // CO_LECTURE. Under WC_LABEL_IN, CO_EVA_CUSTOMER and CO_POT_CUSTOMER map to CO_DEAL.
            // Any other category returns its own ID, and no category or any other label returns an
            // empty string.
            if (m_CurrentLabel == WCLabelID.WC_LABEL_OUT)
            {
                if (m_CurrentCate != null)
                {
                    if (m_CurrentCate.ID == WCSpecCategory.ConvertID2String(WCSpecCate.CI_BUSINESS_OTHERS) ||
                        m_CurrentCate.ID == WCSpecCategory.ConvertID2String(WCSpecCate.CI_HOME_ADDRESS))
                    {
                        return WCSpecCategory.ConvertID2String(WCSpecCate.CO_LECTURE);
                    }
                    else
                        return m_CurrentCate.ID;
                }
                else
                    return "";
            }
            else if (m_CurrentLabel == WCLabelID.WC_LABEL_IN)
            {
                if (m_CurrentCate != null)
                {
                    if (m_CurrentCate.ID == WCSpecCategory.ConvertID2String(WCSpecCate.CO_EVA_CUSTOMER) ||
                        m_CurrentCate.ID == WCSpecCategory.ConvertID2String(WCSpecCate.CO_POT_CUSTOMER))
                    {
                        return WCSpecCategory.ConvertID2String(WCSpecCate.CO_DEAL);
                    }
                    else
                    {
                        return m_CurrentCate.ID;
                    }
                }
                else
                    return "";
            }
            else
            {
                //unread
                return "";
            }
        }
        public void SetMouseOverCategory(CateItem itCate)
        {
            m_MouseOverCate = itCate;
        }
        public CateItem GetMouseOverCategory()
        {
            return m_MouseOverCate;
        }

        public void SetMoveTargetCate(CateItem targetCate)
        {
            m_MoveTargetCate = targetCate;
        }
        public CateItem GetMoveTargetCate()
        {
            return m_MoveTargetCate;
        }
        /// <summary>
        /// Returns the stored list itself, so callers fill it directly; Clear empties it.
        /// </summary>
        public List<WSCard> GetMoveCard()
        {
            return m_vMoveCard;
        }
        public void SetQueryID(Guid gQueryID)
        {
            m_QueryID = gQueryID;
        }
        public Guid GetQueryID()
        {
            return m_QueryID;
        }

        #region new feature 20100818 mantis:45062
        private bool _IsGoogleAddress;
        public bool IsGoogleAddress
        {
            get { return _IsGoogleAddress; }
            set { _IsGoogleAddress = value; }
        }
        private bool _IsSendMailToCCCBCC;
        public bool IsSendMailToCCCBCC
        {
            get { return _IsSendMailToCCCBCC; }
            set { _IsSendMailToCCCBCC = value; }
        }
        private bool _IsSendMailAttachment;
        public bool IsSendMailAttachment
        {
            get { return _IsSendMailAttachment; }
            set { _IsSendMailAttachment = value; }
        }
        private bool _IsOpenWeb;
        public bool IsOpenWeb
        {
            get { return _IsOpenWeb; }
            set { _IsOpenWeb = value; }
        }
        private bool _IsMakeEdit;
        public bool IsMakeEdit
        {
            get { return _IsMakeEdit; }
            set { _IsMakeEdit = value; }
        }
        private bool _IsMakeUnEdit;
        public bool IsMakeUnEdit
        {
            get { return _IsMakeUnEdit; }
            set { _IsMakeUnEdit = value; }
        }
        private bool _IsMergeCard;
        public bool IsMergeCard
        {
            get { return _IsMergeCard; }
            set { _IsMergeCard = value; }
        }
        private bool _IsSeparateCard;
        public bool IsSeparateCard
        {
            get { return _IsSeparateCard; }
            set { _IsSeparateCard = value; }
        }
        private bool _IsExportCard;
        public bool IsExportCard
        {
            get { return _IsExportCard; }
            set { _IsExportCard = value; }
        }
        private bool _IsDeleteCard;
        public bool IsDeleteCard
        {
            get { return _IsDeleteCard; }
            set { _IsDeleteCard = value; }
        }

        /// <summary>
        /// 使用者對名片的動作後調整顯示項目
        /// </summary>
        public void UpdateSelectStatus()
        {
            // All flags are reset first so nothing from the previous selection carries over.
            IsGoogleAddress = false;
            IsSendMailAttachment = false;
            IsSendMailToCCCBCC = false;
            IsOpenWeb = false;
            IsMakeEdit = false;
            IsMakeUnEdit = false;
            IsMergeCard = false;
            IsSeparateCard = false;
            IsExportCard = false;
            IsDeleteCard = false;

            List<WSCard> aSelectCards = this.GetSelectCards();
            //依據條件判斷下列項目是否可顯示
            if (aSelectCards.Count > 0)
            {
                IsSendMailAttachment = true;
                IsExportCard = true;
                IsDeleteCard = true;
            }
            // Separate, map address and open web need exactly one card: separate when it has front
            // and back sides, and the other two when it has at least one address or web entry.
            if (aSelectCards.Count == 1)
            {
                if (aSelectCards[0].CardSideType == CARD_SIDE_TYPE.CSTYPE_FRONTBACK)
                {
                    IsSeparateCard = true;
                }
                if (IsGoogleAddress == false)
                {
                    if (aSelectCards[0].Address.Count > 0)
                        IsGoogleAddress = true;
                }
                if (IsOpenWeb == false)
                {
                    if (aSelectCards[0].Web.Count > 0)
                        IsOpenWeb = true;
                }
            }
            // Merge is offered only for exactly two cards that IsMergeable accepts.
            if (aSelectCards.Count == 2)
            {
                if (aSelectCards[0].IsMergeable(aSelectCards[1]))
                    IsMergeCard = true;
            }
            // These three flags are set when any selected card qualifies, and the loop stops once
            // all three are true. For example, three cards where one has an e-mail and one is
            // EDITED give mail CC/BCC and make-edit, plus attachment, export and delete from
            // above, while merge stays false.
            foreach (WSCard aCard in aSelectCards)
            {
                if (IsSendMailToCCCBCC == false)
                {
                    if (aCard.EMail.Count > 0)
                        IsSendMailToCCCBCC = true;
                }
                if (IsMakeEdit == false)
                {
                    if (aCard.CardStauts == CARD_STATUS.EDITED)
                    {
                        IsMakeEdit = true;
                    }
                }
                if (IsMakeUnEdit == false)
                {
                    if (aCard.CardStauts == CARD_STATUS.UNEDIT)
                    {
                        IsMakeUnEdit = true;
                    }
                }

                if (IsMakeUnEdit && IsMakeEdit && IsSendMailToCCCBCC)
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Search mode flag; while it is true, Add ignores incoming cards.
        /// </summary>
        private bool m_bSearch;
        private List<WSCard> m_SelectCards;
        private WSCard m_CurrentCard;
        private WCLabelID m_CurrentLabel;
        private ObservableCollection<WSCard> m_CardCollection;
        /// <summary>
        /// Sorted view assigned from outside; Next, Last, GetCount and GetCurrentCardIndex read it
        /// and need it set.
        /// </summary>
        private ItemCollection m_SortedCardCollection;
        private CateItem m_CurrentCate;
        private Guid m_QueryID;
        private CateItem m_MouseOverCate;
        private CateItem m_MoveTargetCate;
        /// <summary>
        /// Handed out by reference through GetMoveCard and emptied by Clear.
        /// </summary>
        private List<WSCard> m_vMoveCard;
    }
}
