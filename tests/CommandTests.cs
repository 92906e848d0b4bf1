/*
 * Checks that each WSCommand Run method raises OnCmdRecive on the system's event object with the
 * expected command ID, Param and lParam, and that ReturnQueryCard hands its query ID, card and
 * state to OnGetCard. Listen builds a system through TestSystem.Create and records the last
 * command args in m_Received, so each test reads exactly what its one call raised.
 */
using System;
using WSBKernel;
using WCSQLDB;
using Xunit;

namespace WSBSystem.Tests
{
    /// <summary>
    /// The tests in this collection all replace the process-wide system, and xUnit runs tests of
    /// one collection one at a time rather than in parallel.
    /// </summary>
    [Collection("WSSystem")]
    public class CommandTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so this starts null in every test and
        /// holds the args of the latest OnCmdRecive only.
        /// </summary>
        private CmdReciveEventArgs m_Received;

        private WSSystem Listen()
        {
            WSSystem system = TestSystem.Create();
            // The handler must be attached before the command runs; if no event arrives,
            // m_Received stays null and the asserts fail with a NullReferenceException.
            system.GetEvent().OnCmdRecive += (sender, e) => m_Received = e;
            return system;
        }

        [Fact]
        public void RunSendmailArrivesWithItsMailType()
        {
            Listen().GetCommand().RunSendmail(SendMailType.mailcc);

            Assert.Equal(CMDID.CMSendMail, m_Received.ID);
            Assert.Equal(SendMailType.mailcc, m_Received.Param);
            // RunSendmail takes only the mail type, so nothing is expected in lParam.
            Assert.Null(m_Received.lParam);
        }

        [Fact]
        public void RunSwitchViewModeArrivesWithModeAndEditCommand()
        {
            Listen().GetCommand().RunSwitchViewMode(ViewMode.VM_IMAGE, EditCmd.EC_NEWCARD);

            Assert.Equal(CMDID.CMSWitchView, m_Received.ID);
            Assert.Equal(ViewMode.VM_IMAGE, m_Received.Param);
            Assert.Equal(EditCmd.EC_NEWCARD, m_Received.lParam);
        }

        [Fact]
        public void RunDisplayOptionArrivesWithPageAndParameter()
        {
            Listen().GetCommand().RunDisplayOption(OptionID.OPID_USERDEFINE, "field");

            Assert.Equal(CMDID.CMDDisplayOpt, m_Received.ID);
            Assert.Equal(OptionID.OPID_USERDEFINE, m_Received.Param);
            Assert.Equal("field", m_Received.lParam);
        }

        [Fact]
        public void ReturnQueryCardReachesOnGetCard()
        {
            WSSystem system = TestSystem.Create();
            GetCardEventArgs got = null;
            system.GetEvent().OnGetCard += (sender, e) => got = e;
            Guid query = Guid.NewGuid();
            WSCard card = new WSCard(CARD_USE_FOR.CARD_USE_FOR_SET);

            // Assert.Same below checks that OnGetCard carries this very card object, not a copy.
            system.ReturnQueryCard(query, ref card, SQLCommandState.SQL_Error_Readonly);

            Assert.Equal(query, got.CommandID);
            Assert.Same(card, got.m_Card);
            Assert.Equal(SQLCommandState.SQL_Error_Readonly, got.state);
        }
    }
}
