/*
 * Turns user commands into notifications on the shared WSEvent hub from WSSystem.GetSystem(), so
 * callers need no reference to the views that act on them. Most methods raise OnCmdRecive through
 * NotifyCommand, with this object as sender, a CMDID and up to two payload objects that receivers
 * must cast back according to the CMDID. The card-cycling method instead steps through the global
 * card collection and raises a selection change itself.
 */
using WSBKernel;

namespace WSBSystem
{
    public class WSCommand
    {
        public void RunSwitchViewMode(ViewMode vm, EditCmd eCmd)
        {
            // Goes through the generic command event, not NotifySwitchView, so listeners read the
            // target ViewMode from Param and the EditCmd from lParam.
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMSWitchView, vm, eCmd);
        }
        public void RunLoopCollectCard(object sender, bool bNext)
        {
            // The caller's sender is forwarded instead of this object, so listeners can tell which
            // control asked for the move; bNext chooses between the collection's Next and Last.
            WSSystem wss = WSSystem.GetSystem();
            WSDataPackage cards = wss.GetGlobalObj().CardCollection;
            wss.GetEvent().NotifyCardSelectedChange(sender, bNext ? cards.Next() : cards.Last());
        }
        public void RunMergeCard()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMMergeCard, null, null);
        }
        public void RunSeparateCard()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMSeparateCard, null, null);
        }
        public void RunSendmail(SendMailType smt)
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMSendMail, smt, null);
        }
        public void RunOpenWeb()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMOpenWeb, null, null);
        }
        public void RunOpenGoogleAddress()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMOpenGoogleAddress, null, null);
        }
        public void RunMakeUnEdit()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMMakeUnEdit, null, null);
        }
        public void RunMakeEdit()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMMakeEdit, null, null);
        }
        public void RunExportCard()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMExportCard, null, null);
        }
        public void RunDeleteCard()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMDeleteCard, null, null);
        }
        public void RunDisplayOption(OptionID optID, object lParam = null)
        {
            // optID travels as Param and the optional lParam as lParam, so a caller can omit the
            // extra data and handlers then get null.
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMDDisplayOpt, optID, lParam);
        }
        public void RunSetCategory()
        {
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMSetCategory, null, null);
        }
        public void RunCommandProjectOperate(bool bClose)
        {
            // bClose is boxed into Param, and receivers unbox it to decide which project operation
            // to run.
            WSSystem.GetSystem().GetEvent().NotifyCommand(this, CMDID.CMPrjoectOperate, bClose, null);
        }
    }
};
