using System;
using WSBKernel;
using WCSQLDB;
using Xunit;

namespace WSBSystem.Tests
{
    [Collection("WSSystem")]
    public class CommandTests
    {
        private CmdReciveEventArgs m_Received;

        private WSSystem Listen()
        {
            WSSystem system = TestSystem.Create();
            system.GetEvent().OnCmdRecive += (sender, e) => m_Received = e;
            return system;
        }

        [Fact]
        public void RunSendmailArrivesWithItsMailType()
        {
            Listen().GetCommand().RunSendmail(SendMailType.mailcc);

            Assert.Equal(CMDID.CMSendMail, m_Received.ID);
            Assert.Equal(SendMailType.mailcc, m_Received.Param);
            Assert.Null(m_Received.lParam);
        }
    }
}
