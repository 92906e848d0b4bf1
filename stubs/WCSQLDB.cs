/*
 * WCSQLDB: small working replacement for the card database. A database is a text file: a header
 * line, then one line per card (its CardID, label, last-modify time and values, tab-separated).
 * Each change rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WSBKernel;
using WSBUtility;

namespace WCSQLDB
{
    public enum SQLCommandState
    {
        SQL_Success = 0,
        SQL_Error_General,
        SQL_Error_Database_Old_Ver,
        SQL_Error_Readonly
    }

    public class WSResult
    {
        public bool Success;
        public int RetCode;
        public string RetMsg;

        public WSResult(bool success, SQLCommandState state, string msg)
        {
            Success = success;
            RetCode = (int)state;
            RetMsg = msg;
        }
    }

    public class DBLayer
    {
        private const string m_Header = "WCSQLDB card database 1";

        private class CardFile
        {
            public string Path;
            public bool ReadOnly;
            public Dictionary<string, string> Cards = new Dictionary<string, string>();
        }

        private EnviObj m_EnviObj;
        private Dictionary<Guid, CardFile> m_Files = new Dictionary<Guid, CardFile>();

        public DBLayer(EnviObj enviObj)
        {
            m_EnviObj = enviObj;
        }

        /// <summary>
        /// Makes the file and opens it; fails when it exists or cannot be written.
        /// </summary>
        public WSResult CreateDB(string folder, string file, List<WCLabelID> labels, out Guid id)
        {
            id = Guid.Empty;
            string path = Path.Combine(folder, file);
            if (File.Exists(path))
                return Fail(SQLCommandState.SQL_Error_General, "Database exists: " + path);
            CardFile cards = new CardFile();
            cards.Path = path;
            try
            {
                Directory.CreateDirectory(folder);
                Save(cards);
            }
            catch (Exception e)
            {
                return Fail(SQLCommandState.SQL_Error_General, e.Message);
            }
            id = Guid.NewGuid();
            m_Files[id] = cards;
            return new WSResult(true, SQLCommandState.SQL_Success, "");
        }

        /// <summary>
        /// Opens a file that CreateDB made; RetCode is SQL_Error_Readonly for a read-only file.
        /// </summary>
        public WSResult OpenDB(string path, List<WCLabelID> labels, bool convert, ref Guid id)
        {
            CardFile cards = new CardFile();
            cards.Path = path;
            try
            {
                string[] lines = File.ReadAllLines(path);
                if (lines.Length == 0 || lines[0] != m_Header)
                    return Fail(SQLCommandState.SQL_Error_General, "Not a card database: " + path);
                for (int i = 1; i < lines.Length; i++)
                    cards.Cards[lines[i].Split('\t')[0]] = lines[i];
                cards.ReadOnly = (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
            }
            catch (Exception e)
            {
                return Fail(SQLCommandState.SQL_Error_General, e.Message);
            }
            id = Guid.NewGuid();
            m_Files[id] = cards;
            return new WSResult(true, cards.ReadOnly ? SQLCommandState.SQL_Error_Readonly : SQLCommandState.SQL_Success, "");
        }

        public void CloseDB(Guid id)
        {
            m_Files.Remove(id);
        }

        /// <summary>
        /// Gives the card a CardID when it has none, and stores it.
        /// </summary>
        public WSResult AddCard(Guid id, WSCard card)
        {
            if (string.IsNullOrEmpty(card.CardID))
                card.CardID = Guid.NewGuid().ToString();
            return Change(id, card, false, true);
        }

        public WSResult SetCard(Guid id, WSCard card)
        {
            return Change(id, card, true, true);
        }

        public WSResult DeleteCard(Guid id, WSCard card)
        {
            return Change(id, card, true, false);
        }

        private WSResult Change(Guid id, WSCard card, bool bMustExist, bool bStore)
        {
            CardFile cards;
            if (!m_Files.TryGetValue(id, out cards))
                return Fail(SQLCommandState.SQL_Error_General, "Database not open");
            if (cards.ReadOnly)
                return Fail(SQLCommandState.SQL_Error_Readonly, "Database is read-only");
            if (bMustExist && !cards.Cards.ContainsKey(card.CardID))
                return Fail(SQLCommandState.SQL_Error_General, "No card " + card.CardID);
            if (bStore)
                cards.Cards[card.CardID] = Record(card);
            else
                cards.Cards.Remove(card.CardID);
            try
            {
                Save(cards);
            }
            catch (Exception e)
            {
                return Fail(SQLCommandState.SQL_Error_General, e.Message);
            }
            return new WSResult(true, SQLCommandState.SQL_Success, "");
        }

        private static string Record(WSCard card)
        {
            List<string> fields = new List<string>();
            fields.Add(card.CardID);
            fields.Add(card.LabelID.ToString());
            fields.Add(card.LastModifyTime.ToString("o"));
            foreach (string value in card.Values())
                fields.Add(value.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '));
            return string.Join("\t", fields.ToArray());
        }

        private static void Save(CardFile cards)
        {
            List<string> lines = new List<string>();
            lines.Add(m_Header);
            lines.AddRange(cards.Cards.Values);
            File.WriteAllLines(cards.Path, lines.ToArray());
        }

        private WSResult Fail(SQLCommandState state, string msg)
        {
            WSLog.WriteLog(m_EnviObj, "WCSQLDB", LOG_LEVEL.LL_ERROR, msg);
            return new WSResult(false, state, msg);
        }
    }
}
