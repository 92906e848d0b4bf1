/*
 * WSBKernel.WSKernel: plain stand-in for the recognition engine, which is not rebuilt here. It
 * offers a fixed table of charsets and regions and reads no text from a picture. Its serial
 * check is a licence check and stays in force: it accepts no serial.
 */
using System.IO;
using WSBUtility;

namespace WSBKernel
{
    public class WSKernel
    {
        public enum ER_OPEN
        {
            OK = 0,
            RES_OPENED,
            INVALID_SERIAL,
            ENGINE_FILE_DAMAGE,
            INVALID_PARA,
            SERIAL_IS_EXPIRED
        }

        public enum ER_SS
        {
            OK = 0,
            INVALID_SERIAL,
            INVALID_PARA,
            SERIAL_IS_EXPIRED
        }

        public enum ER_REG
        {
            OK = 0,
            FILE_NOT_FOUND
        }

        private EnviObj m_EnviObj;
        private bool m_bOpened;

        public WSKernel(EnviObj enviObj)
        {
            m_EnviObj = enviObj;
        }

        public ER_OPEN Open()
        {
            if (m_bOpened)
                return ER_OPEN.RES_OPENED;
            m_bOpened = true;
            return ER_OPEN.OK;
        }

        /// <summary>
        /// The licence check: no serial is accepted.
        /// </summary>
        public ER_SS SetSerialNumber(byte[] serial)
        {
            WSLog.WriteLog(m_EnviObj, "Kernel", LOG_LEVEL.LL_ERROR, "Serial refused");
            return ER_SS.INVALID_SERIAL;
        }

        /// <summary>
        /// Fills the offered charset ids; the rest stay 0.
        /// </summary>
        public static void GetAllCharSet(ushort[] ids)
        {
            Fill(ids, (WRECOG_CharSet[])System.Enum.GetValues(typeof(WRECOG_CharSet)));
        }

        /// <summary>
        /// The charset of an offered id, else 0.
        /// </summary>
        public static WRECOG_CharSet CheckRowCharsetIDValidate(ushort id)
        {
            if (System.Enum.IsDefined(typeof(WRECOG_CharSet), (int)id))
                return (WRECOG_CharSet)id;
            return 0;
        }

        /// <summary>
        /// Fills the region ids of the charset for automatic or manual recognition; the rest 0.
        /// </summary>
        public void GetRegionByCharSetID(ushort id, ushort[] regions, bool bAuto)
        {
            Fill(regions, Regions(CheckRowCharsetIDValidate(id), bAuto));
        }

        /// <summary>
        /// Reads no text: sets the card's pictures from the files; fails when the front is missing.
        /// </summary>
        public ER_REG AutoRecogCard(string frontFile, string backFile, WRECOG_CharSet frontCharset,
            WRECOG_CharSet backCharset, ref WSCard card)
        {
            if (!File.Exists(frontFile))
                return ER_REG.FILE_NOT_FOUND;
            card.Front_Pic = frontFile;
            if (!string.IsNullOrEmpty(backFile) && File.Exists(backFile))
                card.Back_Pic = backFile;
            return ER_REG.OK;
        }

        private static WRECOG_CharSet[] Regions(WRECOG_CharSet charset, bool bAuto)
        {
            switch (charset)
            {
                case WRECOG_CharSet.WCSET_RC_Minimum_Default:
                    return new[] { WRECOG_CharSet.WCSET_ENGLISH, WRECOG_CharSet.WCSET_EUROPEAN };
                case WRECOG_CharSet.WCSET_CJK_Minimum:
                    if (bAuto)
                        return new[] { WRECOG_CharSet.WCSET_TRAD_CHINESE, WRECOG_CharSet.WCSET_SIMP_CHINESE, WRECOG_CharSet.WCSET_JAPANESE };
                    return new[] { WRECOG_CharSet.WCSET_TRAD_CHINESE, WRECOG_CharSet.WCSET_SIMP_CHINESE, WRECOG_CharSet.WCSET_JAPANESE, WRECOG_CharSet.WCSET_ENGLISH };
                case WRECOG_CharSet.CHARSET_PASSPORT:
                    return new[] { WRECOG_CharSet.WCSET_ENGLISH };
                default:
                    return new[] { charset };
            }
        }

        private static void Fill(ushort[] ids, WRECOG_CharSet[] values)
        {
            for (int i = 0; i < ids.Length; i++)
                ids[i] = i < values.Length ? (ushort)values[i] : (ushort)0;
        }
    }
}
