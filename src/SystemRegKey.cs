/*
 * Persists two per-user settings, a log level and the last project name, as values under the
 * product's root key in HKEY_CURRENT_USER, with one static read method and one static write method
 * for each. All four methods get the key path from WSBGlobal.WSProduct.GetProductRegisterRoot, so
 * they share one key. The writers open the key for writing and create it if it is absent. The
 * readers return 0 or null when the key or the value is missing.
 */
using System;
using Microsoft.Win32;
namespace WSBSystem
{
    public class SystemRegKey
    {
        public static UInt64 GetLogLevel()
        {
            UInt64 uLogLevel = 0;

            // Opened writable because a LogLevel value that is not a string is deleted below; a
            // missing key leaves the result at 0.
            RegistryKey rSubKey = Registry.CurrentUser.OpenSubKey(WSBGlobal.WSProduct.GetProductRegisterRoot(), true);
            if (rSubKey != null)
            {
                Object oValue = rSubKey.GetValue("LogLevel");
                if (oValue != null)
                {
                    if (oValue.GetType() != typeof(string))
                    {
                        rSubKey.DeleteValue("LogLevel");
                        uLogLevel = 0;
                    }
                    else
                    {
                        // A string that is not a whole number in UInt64 range, such as "-1" or
                        // "abc", makes Parse throw out of this method.
                        uLogLevel = UInt64.Parse((string)oValue);

                    }
                }
                else
                {
                    uLogLevel = 0;
                }
                rSubKey.Close();
            }
            return uLogLevel;
        }
        public static bool WriteLevel(UInt64 llValue)
        {
            RegistryKey rSubKey = Registry.CurrentUser.OpenSubKey(WSBGlobal.WSProduct.GetProductRegisterRoot(), true);
            if (rSubKey != null)
            {
                rSubKey.SetValue("LogLevel", llValue.ToString());
                rSubKey.Close();
                return true;
            }
            // Reached only when OpenSubKey returned null because the key does not exist yet;
            // ReadWriteSubTree asks for write access to the new key.
            rSubKey = Registry.CurrentUser.CreateSubKey(WSBGlobal.WSProduct.GetProductRegisterRoot(), RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (rSubKey != null)
            {
                rSubKey.SetValue("LogLevel", llValue);
                rSubKey.Close();
                return true;
            }
            return false;
        }

        public static string GetLastProject()
        {
            string strData = null;
            RegistryKey rSubKey = Registry.CurrentUser.OpenSubKey(WSBGlobal.WSProduct.GetProductRegisterRoot());
            if (rSubKey == null)
                return null;

            // The as cast yields null both when ProjectName is absent and when it holds a value
            // that is not a string.
            strData = rSubKey.GetValue("ProjectName") as string;
            rSubKey.Close();
            return strData;
        }
        public static bool WriteLastProject(string strPath)
        {
            RegistryKey rSubKey = Registry.CurrentUser.OpenSubKey(WSBGlobal.WSProduct.GetProductRegisterRoot(), true);
            if (rSubKey != null)
            {
                // A null strPath makes RegistryKey.SetValue throw ArgumentNullException rather
                // than clear the value.
                rSubKey.SetValue("ProjectName", strPath);
                rSubKey.Close();
                return true;
            }
            rSubKey = Registry.CurrentUser.CreateSubKey(WSBGlobal.WSProduct.GetProductRegisterRoot(), RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (rSubKey != null)
            {
                rSubKey.SetValue("ProjectName", strPath);
                rSubKey.Close();
                return true;
            }
            return false;
        }
    }
}
