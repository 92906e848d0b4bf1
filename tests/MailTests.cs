/*
 * Runs WSSystem.SendMail with one card in each recipient list plus an attachment card and captures
 * Console output to check what it prints. The expected display name is the card's name, else its
 * company, else the address itself. Besides the picture, one further .txt attachment is expected
 * to appear in the output, and its file must be gone once SendMail returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WSBKernel;
using Xunit;

namespace WSBSystem.Tests
{
    [Collection("WSSystem")]
    public class MailTests
    {
        /// <summary>
        /// A null mail leaves the card with no e-mail address.
        /// </summary>
        private static WSCard Card(string name, string company, string mail)
        {
            WSCard card = new WSCard(CARD_USE_FOR.CARD_USE_FOR_SET);
            card.Name = name;
            card.Company = company;
            if (mail != null)
                card.EMail.Add(mail);
            return card;
        }

        [Fact]
        public void CardsReachTheMailClientAsRecipientsAndAttachments()
        {
            WSCard attached = Card("Dora", null, "dora@example.com");
            attached.Front_Pic = "/pics/dora.jpg";
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Console is process-wide, so the finally below restores it even when SendMail throws.
            Console.SetOut(output);
            bool sent;
            try
            {
                // The asserts show that the four lists become To, CC and BCC recipients and
                // attachments, in this order.
                sent = new WSSystem().SendMail(
                    new List<WSCard> { Card("Ann", "Acme", "ann@example.com") },
                    new List<WSCard> { Card(null, "Bolt Ltd", "info@bolt.example") },
                    new List<WSCard> { Card(null, null, "carl@example.com") },
                    new List<WSCard> { attached });
            }
            finally
            {
                Console.SetOut(console);
            }
            string text = output.ToString();

            Assert.True(sent);
            Assert.Contains("MAPI_TO: Ann <ann@example.com>", text);
            Assert.Contains("MAPI_CC: Bolt Ltd <info@bolt.example>", text);
            Assert.Contains("MAPI_BCC: carl@example.com <carl@example.com>", text);
            Assert.Contains("Attachment: /pics/dora.jpg", text);
            // Exactly one .txt attachment line is expected; Trim drops any trailing line break
            // before the existence check.
            Match file = Assert.Single(Regex.Matches(text, "Attachment: (.*\\.txt)").Cast<Match>());
            Assert.False(File.Exists(file.Groups[1].Value.Trim()));
        }
    }
}
