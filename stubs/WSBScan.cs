/*
 * WSBScan: plain stand-in for the scanner, a device that is not rebuilt here. The scan module
 * comes up with no device attached, and there is nothing to release.
 */
using System;

namespace WSBScan
{
    public class WSScan
    {
        public enum WScanError
        {
            WSE_INIT_SUCCESS = 0,
            WSE_INIT_INTERNAL_FAIL,
            WSE_INIT_PRODUCT_NOT_SUPPORT
        }

        private WScanError m_LastError = WScanError.WSE_INIT_SUCCESS;

        public bool Initial(IntPtr hWnd)
        {
            m_LastError = WScanError.WSE_INIT_SUCCESS;
            return true;
        }

        public WScanError GetLastError()
        {
            return m_LastError;
        }

        public void DisConntect()
        {
        }
    }
}
