/*
 * WSBUtility: small working replacement for the utility library that WSBSystem calls: the
 * environment object, the log, INI setting files and string helpers. Only the members that
 * WSBSystem calls are here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WSBUtility
{
    public class EnviObj
    {
        public string LogPath { get; set; }
        public LOG_LEVEL SystemLogLevel { get; set; }
        public string PicPath { get; set; }
        public string ProjectPath { get; set; }
        public string TempPath { get; set; }
    }

    /// <summary>
    /// The lower the number, the more severe. No member is 0: 0 stands for "not set".
    /// </summary>
    public enum LOG_LEVEL
    {
        LL_FATAL = 1,
        LL_ERROR = 2,
        LL_WARNING = 3,
        LL_DEBUG = 4,
        LOG_ERROR = LL_ERROR,
        LOG_WARNING = LL_WARNING,
        LOG_LEVEL_EXCEPTION = LL_ERROR
    }

    public static class WSLog
    {
        /// <summary>
        /// Appends one line to LogPath + file + ".log" when the level is as severe as the
        /// SystemLogLevel or more. Never throws.
        /// </summary>
        public static void WriteLog(EnviObj enviObj, string file, LOG_LEVEL level, string msg, params object[] args)
        {
            if (enviObj == null || enviObj.LogPath == null || level > enviObj.SystemLogLevel)
                return;
            try
            {
                string text = (args != null && args.Length > 0) ? string.Format(msg, args) : msg;
                Directory.CreateDirectory(enviObj.LogPath);
                File.AppendAllText(enviObj.LogPath + file + ".log",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + text + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// INI text files: [section] lines, then key=value lines. Names are matched without case.
    /// </summary>
    public static class WCSetting
    {
        public static void GetValue(string file, string section, string key, out string value)
        {
            value = null;
            if (!File.Exists(file))
                return;
            string current = null;
            foreach (string line in File.ReadAllLines(file))
            {
                string text = line.Trim();
                string name = SectionName(text);
                if (name != null)
                {
                    current = name;
                    continue;
                }
                int eq = text.IndexOf('=');
                if (eq > 0 && Same(current, section) && Same(text.Substring(0, eq).Trim(), key))
                {
                    value = text.Substring(eq + 1);
                    return;
                }
            }
        }

        /// <summary>
        /// Makes the file and the section when missing; a null value removes the key.
        /// </summary>
        public static void SetValue(string file, string section, string key, string value)
        {
            List<string> lines = new List<string>();
            if (File.Exists(file))
                lines.AddRange(File.ReadAllLines(file));

            int start = -1;
            int end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string name = SectionName(lines[i].Trim());
                if (name == null)
                    continue;
                if (start >= 0)
                {
                    end = i;
                    break;
                }
                if (Same(name, section))
                    start = i;
            }
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
                end = lines.Count;
            }

            int at = -1;
            for (int i = start + 1; i < end && at < 0; i++)
            {
                string text = lines[i].Trim();
                int eq = text.IndexOf('=');
                if (eq > 0 && Same(text.Substring(0, eq).Trim(), key))
                    at = i;
            }
            if (at >= 0)
                lines.RemoveAt(at);
            if (value != null)
                lines.Insert(at >= 0 ? at : end, key + "=" + value);
            File.WriteAllLines(file, lines.ToArray());
        }

        private static string SectionName(string text)
        {
            if (text.Length >= 2 && text[0] == '[' && text[text.Length - 1] == ']')
                return text.Substring(1, text.Length - 2).Trim();
            return null;
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class WSUtility
    {
        public static TimeSpan GetTimeDef(DateTime start, DateTime end)
        {
            return end - start;
        }

        public static void ReplaceString(string find, string replace, ref string text)
        {
            text = text.Replace(find, replace);
        }

        /// <summary>
        /// The string in the ANSI code page, closed by a 0 byte.
        /// </summary>
        public static byte[] UniStrToAnsiChar(string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text);
            byte[] result = new byte[bytes.Length + 1];
            Array.Copy(bytes, result, bytes.Length);
            return result;
        }
    }
}
