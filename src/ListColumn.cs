/*
 * Builds and persists the contact list's column layout as lists of ColumnDefine, each holding a
 * field ID, a width and an alignment. GetDefault fills a fixed nine-column layout. GetDispaly
 * reads the saved layout from the current project's "ColumnDef" setting, and SaveDispaly writes
 * one back under the same key. Both getters clear, refill and return the same list instance that
 * the object holds.
 */
using System;
using System.Collections.Generic;
using WSBKernel;
using System.Windows;

namespace WSBSystem {
    public class ListColumn {
        List<ColumnDefine> m_ColumnDefList = null;

        public ListColumn() {
            m_ColumnDefList = new List<ColumnDefine>();
        }
        ~ListColumn() {
            m_ColumnDefList = null;
        }

        /// <summary>
        /// Clears and refills the held list on each call, so a list returned earlier changes too;
        /// widths run from 100 for the name fields to 180 for the address, nine columns in all.
        /// </summary>
        public List<ColumnDefine> GetDefault() {
            if (m_ColumnDefList == null) {
                m_ColumnDefList = new List<ColumnDefine>();
            }

            m_ColumnDefList.Clear();

            ColumnDefine namedef = new ColumnDefine(WCFieldID.WCF_NAME, 100);
            m_ColumnDefList.Add(namedef);

            ColumnDefine firstdef = new ColumnDefine(WCFieldID.WCF_FIRSTNAME, 100);
            m_ColumnDefList.Add(firstdef);

            ColumnDefine lastdef = new ColumnDefine(WCFieldID.WCF_LASTNAME, 100);
            m_ColumnDefList.Add(lastdef);

            ColumnDefine jobtitledef = new ColumnDefine(WCFieldID.WCF_JOBTITLE, 120);
            m_ColumnDefList.Add(jobtitledef);

            ColumnDefine companydef = new ColumnDefine(WCFieldID.WCF_COMPANY, 120);
            m_ColumnDefList.Add(companydef);

            ColumnDefine depatdef = new ColumnDefine(WCFieldID.WCF_DEPARTMENT, 100);
            m_ColumnDefList.Add(depatdef);

            ColumnDefine emaildef = new ColumnDefine(WCFieldID.WCF_EMAIL, 160);
            m_ColumnDefList.Add(emaildef);

            ColumnDefine addressdef = new ColumnDefine(WCFieldID.WCF_ADDRESS, 180);
            m_ColumnDefList.Add(addressdef);

            ColumnDefine modifytimedef = new ColumnDefine(WCFieldID.WCF_LASTMODIFYTIME, 150);
            m_ColumnDefList.Add(modifytimedef);

            return m_ColumnDefList;
        }

        public List<ColumnDefine> GetDispaly() {
            List<ColumnDefine> defList = new List<ColumnDefine>();
            // Boxed so it can go by ref to GetSettingValue; it starts as an empty list, so the
            // loop adds nothing if the setting call leaves it unchanged.
            object obj = defList;
            m_ColumnDefList.Clear();

            // With no system or no current project, the cleared list is returned empty.
            if (WSSystem.GetSystem() != null) {
                if (WSSystem.GetSystem().GetCurrProject() != null) {
                    try {
                        WSSystem.GetSystem().GetCurrProject().GetSettingValue("ColumnDef", ref obj);
                        // A stored value of another type makes this cast throw; the catch logs it
                        // and the method returns the still-empty list.
                        foreach (ColumnDefine def in (List<ColumnDefine>)obj) {
                            m_ColumnDefList.Add(def);
                        }
                    }

                    catch (Exception ex) {
                        WSSystem.GetSystem().WriteLog("DisplayColumn", WSBUtility.LOG_LEVEL.LOG_LEVEL_EXCEPTION, "Can't getting column define:" + ex.Message);
                    }
                }
            }

            return m_ColumnDefList;
        }

        /// <summary>
        /// Save to column
        /// </summary>
        public void SaveDispaly(List<ColumnDefine> vColumn) {
            // Does nothing when there is no system or no current project.
            if (WSSystem.GetSystem() != null) {
                if (WSSystem.GetSystem().GetCurrProject() != null) {
                    WSSystem.GetSystem().GetCurrProject().SetSettingValue<List<ColumnDefine>>("ColumnDef", vColumn);
                }
            }
        }
    }

    public class ColumnDefine {
        public WCFieldID wcField;
        public uint uWidth;
        public System.Windows.TextAlignment colAlign;
        string m_Name = null;

        /// <summary>
        /// Leaves the width at 0 and the alignment at the enum's default value; the name stays null
        /// until SetName is called.
        /// </summary>
        public ColumnDefine() {
            wcField = 0;
        }

        public ColumnDefine(WCFieldID fieldID, uint width) {
            wcField = fieldID;
            uWidth = width;
            colAlign = System.Windows.TextAlignment.Left;
        }

        public void SetName(string strName) {
            m_Name = strName;
        }

        public override string ToString() {
            return m_Name;
        }
    }
}
