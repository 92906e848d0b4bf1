/*
 * DataExchangeUserSetting holds the values a user edits for one exchange target. AppSetting adds
 * what the target can do, as lists that each subclass constructor fills, and names the target
 * through its APPID. User values are saved as strings under a "UserSetting" section of a
 * per-target setting file in the current project. LoadFromFile reads them back (through Init) and
 * SaveToFile writes them (through UnInit). AppSetting also derives the path of the target's sync
 * map file from its options, account ID or Outlook folder IDs. The file-based members expect
 * WSSystem and a current project to exist.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WSBKernel;
using WSBUtility;
using System.IO;

namespace WSBSystem
{
   public class DataExchangeUserSetting
   {
     public bool IsCheckDuplicate;
     public bool IsKeepCategoryInfo;
     
     public String ID, Password, DBFilePath, Sectorken;
     
     /// <summary>
     /// Defaults to CR_WCWIN, which is also the fallback when a stored rule cannot be parsed.
     /// </summary>
     public SNConfilteRule CurrConfilteRule;

     public string OLEntryID;

     public string OLStoreID;

     public string OLFolderName;

     public DataExchangeUserSetting()
     {
        this.DefaultValue();
     }
     
     /// <summary>
     /// Called from the constructor; these values for the two flags and the rule are also what
     /// LoadFromFile falls back to when a stored value fails to parse.
     /// </summary>
     public void DefaultValue()
     {
        this.CurrConfilteRule = SNConfilteRule.CR_WCWIN;
        this.IsCheckDuplicate = false;
        this.IsKeepCategoryInfo = true;
        this.ID = null;
        this.Password = null;
        this.DBFilePath = null;
        this.Sectorken = null;
        this.OLEntryID = null;
        this.OLStoreID = null;
        this.OLFolderName = null;
     }
   }
   
   public class AppSetting : DataExchangeUserSetting
   {
      /// <summary>
      /// Among the subclasses below, only TextSetting sets this to false.
      /// </summary>
      public bool IsOptionable { get; set; }
      
      /// <summary>
      /// These four lists describe what the target can do and are filled only by subclass
      /// constructors; a bare AppSetting has them empty, so every Is... check on it returns false.
      /// </summary>
      protected List<SNSupportFunc> m_supportfunc = new List<SNSupportFunc>();
      protected List<SNConfilteRule> m_Confurule = new List<SNConfilteRule>();
      protected List<SNOpt> m_EnableOpt = new List<SNOpt>();
      protected List<WCLabelID> m_supportTargetLabel = new List<WCLabelID>();
      protected string m_strShortName = null;
      protected string m_strFullName = null;     
      /// <summary>
      /// Targets that do not set a label, such as TextSetting, keep WCL_SCAN.
      /// </summary>
      protected WCLabelID m_TargetLabel = WCLabelID.WCL_SCAN;     
      protected APPID m_AppID = APPID.Google;
      
      public bool IsSupportFunc( SNSupportFunc sf) {
         foreach( SNSupportFunc vsf in m_supportfunc ) {
            if( sf == vsf ) return true;
         }
         
         return false;
      } 
      
      public bool IsConfliteSupport( SNConfilteRule snfr ) {
         foreach( SNConfilteRule srcvl in m_Confurule ) {
            if( snfr == srcvl ) return true;
         }
         
        return false;
      }
      
      /// <summary>
      /// Counts every SNConfilteRule value, not just the ones this target accepts; pair it with
      /// GetConfilteByIdx and IsConfliteSupport to list the supported rules.
      /// </summary>
      public int ConfilteRuleCount {
         get {
            return Enum.GetValues(typeof(SNConfilteRule)).Length;
         }
      }
      
      /// <summary>
      /// Indexes the values in Enum.GetValues order, which sorts them by underlying value; an index
      /// of ConfilteRuleCount or more throws.
      /// </summary>
      public SNConfilteRule GetConfilteByIdx( int nIdx) {
         return (SNConfilteRule)Enum.GetValues(typeof(SNConfilteRule)).GetValue(nIdx);
      }
      
      public override string ToString() {
         return ShortName;
      }
            
      public APPID AppID{ get { return m_AppID; } }
      
      /// <summary>
      /// The APPID name, so APPID.Outlook gives "Outlook"; it prefixes both the setting file name
      /// and the sync map file name.
      /// </summary>
      protected string KeyName{ get { return m_AppID.ToString(); } }
      
      public void Init() {
         LoadFromFile();
      }
      
      public void UnInit() {
         SaveToFile();
      }
      
      /// <summary>
      /// For Outlook this is "OutlookSync.Setting"; with no system it is empty.
      /// </summary>
      public string SettingFileName 
      {
         get 
         {
            if (WSSystem.GetSystem() != null)
            {
               return KeyName+"Sync.Setting";
            }
            else
               return "";
         }
      }
      
      public WCLabelID CurrTargetLabel{ get { return m_TargetLabel; } }
      
      public bool IsSupportTargetLabel( WCLabelID nLabel) {
          foreach( WCLabelID vl in m_supportTargetLabel ) {
            if( nLabel == vl ) return true;
         }
         
         return false;
      }
      
      /// <summary>
      /// Returns the held list itself, so changes made by the caller alter this setting's supported
      /// labels.
      /// </summary>
      public List<WCLabelID> GetSupportLabels() { return m_supportTargetLabel; }
      
      public bool IsEnableOpt( SNOpt snopt) {
          foreach( SNOpt srcvl in m_EnableOpt ) {
            if( snopt == srcvl ) return true;
         }
         
         return false;
      }
      
      
      public string ShortName { get { return m_strShortName; } }
      
      public string FullName { get { return m_strFullName; } }
      
      public AppSetting() {
      }
      
      /// <summary>
      /// Copies only the user-edited values from ast; capability lists, names, target label, AppID
      /// and IsOptionable stay as they are, so a typed setting can take edits made on a clone.
      /// </summary>
      public void Update( AppSetting ast ) {

         this.Password = ast.Password;
         this.ID = ast.ID;
         this.CurrConfilteRule = ast.CurrConfilteRule;
         this.DBFilePath = ast.DBFilePath;
         this.Sectorken = ast.Sectorken;
         this.IsCheckDuplicate = ast.IsCheckDuplicate;
         this.IsKeepCategoryInfo = ast.IsKeepCategoryInfo;
         this.OLEntryID = ast.OLEntryID;
         this.OLStoreID = ast.OLStoreID;
         this.OLFolderName = ast.OLFolderName;         
      }
      
      /// <summary>
      /// The result is a plain AppSetting, not the subclass. It copies the user values, but it
      /// assigns the four capability lists by reference, so the clone and this object share them.
      /// </summary>
      public AppSetting Clone() {
         AppSetting ast = new AppSetting();
         
         ast.Password = this.Password;
         ast.ID = this.ID;
         ast.CurrConfilteRule = this.CurrConfilteRule;
         ast.DBFilePath = this.DBFilePath;
         ast.Sectorken = this.Sectorken;
         ast.IsCheckDuplicate = this.IsCheckDuplicate;
         ast.IsKeepCategoryInfo = this.IsKeepCategoryInfo;
         
         ast.m_EnableOpt = this.m_EnableOpt;
         ast.m_supportfunc = this.m_supportfunc;
         ast.m_supportTargetLabel = this.m_supportTargetLabel;
         ast.m_strShortName = this.m_strShortName;
         ast.m_strFullName = this.m_strFullName; 
         ast.m_TargetLabel = this.m_TargetLabel; 
         ast.m_AppID = this.m_AppID; 
         ast.m_Confurule = this.m_Confurule; 
         ast.IsOptionable = this.IsOptionable;
         ast.OLFolderName = this.OLFolderName;
         ast.OLEntryID = this.OLEntryID;
         ast.OLStoreID = this.OLStoreID;

         return ast;
      }
      
      /// <summary>
      /// Returns false when SyncMapFile is empty, since File.Exists gives false for an empty path.
      /// </summary>
      public bool IsSyncFileExist() {
      
         if (File.Exists(SyncMapFile))
            return true;
         else
            return false;
      
      }
      
      /// <summary>
      /// Any failure while deleting is caught and ignored, so the map file may remain.
      /// </summary>
      public void DeleteSyncMapFile()
      {
        try
        {
           if (File.Exists(SyncMapFile))
           {
              File.Delete(SyncMapFile);
           }
        }
        catch (Exception )
        {
        }
      }

      /// <summary>
      /// Hashes the string's bytes in the system default ANSI encoding with MD5 and returns the
      /// 16-byte digest as Base64, a 24-character name part, with '_' for each '/' so that the
      /// name stays one file name.
      /// </summary>
      private string GetMD5(string strSource)
      {
         byte[] aryByte = Encoding.Default.GetBytes(strSource);
         byte[] aryMD5Byte;
         using (System.Security.Cryptography.MD5 MD5CSP = System.Security.Cryptography.MD5.Create())
            aryMD5Byte = MD5CSP.ComputeHash(aryByte);
         string strReturn = Convert.ToBase64String(aryMD5Byte).Replace('/', '_');

         return strReturn;

      }
      
      /// <summary>
      /// Chooses the map file by option, checked in this order. With OP_ID (Google), the name is
      /// built from KeyName, the label name and the adjusted ID, and it is empty when no ID is set.
      /// With OP_SEL_OL_FOLDER (Outlook), it is KeyName plus the hashes of OLStoreID and OLEntryID,
      /// so each folder gets its own map, and it is empty until both IDs are set. Otherwise the
      /// name is KeyName.sync. All of them sit in the syncmap folder under the project's setting
      /// path.
      /// </summary>
      public string SyncMapFile 
      {
         get 
         {
            if (WSSystem.GetSystem() != null)
            {
               if (IsEnableOpt(SNOpt.OP_ID))
               {
                  if (ID != null && ID.Length>0)
                  {
                     string strFileName = ID;
                     WSUtility.ReplaceString("@", "__", ref strFileName);

                     // For Google with an ID set, this yields the setting path plus
                     // syncmap\Google_WCL_BCARD_ followed by the adjusted ID and .sync, since its
                     // CurrTargetLabel is WCL_BCARD.
                     return WSSystem.GetSystem().GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "syncmap\\" + KeyName + "_" + CurrTargetLabel.ToString() + "_" + strFileName + ".sync";
                  }
                  else
                     return "";
               }
               else
                  if (IsEnableOpt(SNOpt.OP_SEL_OL_FOLDER))
                  {
                     if (OLStoreID == null || OLEntryID == null)
                        return "";
                     return WSSystem.GetSystem().GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "syncmap\\" + KeyName + "_" + GetMD5(OLStoreID) + "_"+ GetMD5(OLEntryID) + ".sync";
                  }
                  else
                  {
                     return WSSystem.GetSystem().GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_SETTING) + "syncmap\\" + KeyName + ".sync";
                  }
            }
            else
               return "";
         }
      }
      
      public void ClearMapFile() {
      }

      
      /// <summary>
      /// Each string is read by out from the "UserSetting" section of SettingFileName, so whatever
      /// GetSettingValue returns for a missing key replaces the current value; the three typed
      /// values are parsed afterwards.
      /// </summary>
      public void LoadFromFile() {
      
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "ID", out ID);
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "Password", out Password);
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "DBFilePath", out DBFilePath);
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "Sectorken", out Sectorken);
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "OLEntryID", out OLEntryID);
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "OLStoreID", out OLStoreID);
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "OLFolderName", out OLFolderName);

         string strValue = null;
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "IsCheckDuplicate", out strValue);
         // An absent or empty value leaves IsCheckDuplicate unchanged; text that Boolean.Parse
         // rejects, such as "yes", gives false.
         if (strValue != null && strValue.Length > 0)
         {
            try
            {
               IsCheckDuplicate = Boolean.Parse(strValue);
            }
            catch (Exception)
            {
               IsCheckDuplicate = false;
            }
         }

         strValue = null;
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "CurrConfilteRule", out strValue);
         // Only null skips parsing; an empty or unknown name throws inside Enum.Parse and falls
         // back to CR_WCWIN, while a numeric string such as "2" is accepted as that value.
         if (strValue != null)
         {
            try
            {
               CurrConfilteRule = (SNConfilteRule)Enum.Parse(typeof(SNConfilteRule), strValue);
            }
            catch (Exception)
            {
               CurrConfilteRule = SNConfilteRule.CR_WCWIN;
            }
         }

         strValue = null;
         WSSystem.GetSystem().GetCurrProject().GetSettingValue(SettingFileName, "UserSetting", "IsKeepCategoryInfo", out strValue);
         // Unlike IsCheckDuplicate, an empty string is parsed here, throws, and gives true.
         if (strValue != null)
         {
            try
            {
               IsKeepCategoryInfo = Boolean.Parse(strValue);
            }
            catch (Exception)
            {
               IsKeepCategoryInfo = true;
            }
         }
      }
      
      /// <summary>
      /// Removes the whole per-target setting file through the current project.
      /// </summary>
      public void DeleteFile()
      {
         WSSystem.GetSystem().GetCurrProject().DeleteSettingFile(SettingFileName);
      }
      
      /// <summary>
      /// Writes the same keys that LoadFromFile reads; booleans go out as "True" or "False" and the
      /// rule by its enum name, which Boolean.Parse and Enum.Parse read back.
      /// </summary>
      public void SaveToFile()
      {
        
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "ID", ID);
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "Password", Password);
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "DBFilePath", DBFilePath);
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "Sectorken", Sectorken);
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "OLStoreID", OLStoreID);
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "OLEntryID", OLEntryID);
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "OLFolderName", OLFolderName);

         string strValue = IsCheckDuplicate.ToString();
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "IsCheckDuplicate", strValue);

         strValue = CurrConfilteRule.ToString();
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "CurrConfilteRule", strValue);

         strValue = IsKeepCategoryInfo.ToString();
         WSSystem.GetSystem().GetCurrProject().SetSettingValue(SettingFileName, "UserSetting", "IsKeepCategoryInfo", strValue);
      }
   }
   
   /// <summary>
   /// Supports export, import and sync, and offers only WCL_BCARD as a target; OP_SEL_OL_FOLDER
   /// makes SyncMapFile use the hashed store and entry IDs.
   /// </summary>
   public class OutlookSetting : AppSetting
   {
       public OutlookSetting()
       {
          m_supportfunc.Add( SNSupportFunc.SF_EXPORT );
          m_supportfunc.Add( SNSupportFunc.SF_IMPORT );
          m_supportfunc.Add( SNSupportFunc.SF_SYNC );

          m_EnableOpt.Add(SNOpt.OP_CONFILTE);
          m_EnableOpt.Add(SNOpt.OP_CLEARSYNCMAP);
          m_EnableOpt.Add(SNOpt.OP_ISCHKDUPLICATE);          
          m_EnableOpt.Add(SNOpt.OP_SEL_OL_FOLDER);

          m_Confurule.Add(SNConfilteRule.CR_APPWIN);
          m_Confurule.Add(SNConfilteRule.CR_WCWIN);
          m_Confurule.Add(SNConfilteRule.CR_BYDATE);
          
          IsOptionable = true;

          m_supportTargetLabel.Add( WCLabelID.WCL_BCARD );
          
          m_TargetLabel = WCLabelID.WCL_BCARD;

          m_strFullName = " Microsoft Outlook Contact";
         m_strShortName = "Outlook";
         m_AppID = APPID.Outlook;
       }
   }
   
   /// <summary>
   /// Sync only; OP_ID makes SyncMapFile depend on the account ID, so each account keeps its own
   /// map.
   /// </summary>
   public class GoogleSetting : AppSetting
   {
      public GoogleSetting()
      {
         m_supportfunc.Add(SNSupportFunc.SF_SYNC);
         
         m_EnableOpt.Add(SNOpt.OP_CONFILTE);
         m_EnableOpt.Add(SNOpt.OP_CLEARSYNCMAP);
         m_EnableOpt.Add(SNOpt.OP_ID);
         m_EnableOpt.Add(SNOpt.OP_PW);
         m_EnableOpt.Add(SNOpt.OP_CLEARIDPW);

         m_Confurule.Add(SNConfilteRule.CR_APPWIN);
         m_Confurule.Add(SNConfilteRule.CR_WCWIN);
         m_Confurule.Add(SNConfilteRule.CR_BYDATE);
          
         IsOptionable = true;

         m_supportTargetLabel.Add(WCLabelID.WCL_BCARD);
          
         m_TargetLabel = WCLabelID.WCL_BCARD;

         m_strFullName = " Google Contact";
         m_strShortName = "Google";
         m_AppID = APPID.Google;
      }
   }

   /// <summary>
   /// Import and export for both labels, defaulting to WCL_SCAN; with neither OP_ID nor
   /// OP_SEL_OL_FOLDER, its map file is simply WCXF.sync.
   /// </summary>
   public class WCXFSetting : AppSetting
   {
      public WCXFSetting()
      {
         m_supportfunc.Add(SNSupportFunc.SF_IMPORT);
         m_supportfunc.Add(SNSupportFunc.SF_EXPORT);

         m_EnableOpt.Add(SNOpt.OP_ISCHKDUPLICATE);
         m_EnableOpt.Add(SNOpt.OP_ISIMPORTCATEINFO);

         m_supportTargetLabel.Add(WCLabelID.WCL_SCAN);
         m_supportTargetLabel.Add(WCLabelID.WCL_BCARD);
         
         m_TargetLabel = WCLabelID.WCL_SCAN;

         m_strFullName = " Sollano WCXF File";
         m_strShortName = "WCXF File";
         m_AppID = APPID.WCXF;

         IsOptionable = true;
      }
   }

   /// <summary>
   /// Has the same capabilities as WCXF except the category-info option, with the target defaulting
   /// to WCL_BCARD.
   /// </summary>
   public class ImageSetting : AppSetting
   {
      public ImageSetting()
      {
            m_supportfunc.Add(SNSupportFunc.SF_IMPORT);
            m_supportfunc.Add(SNSupportFunc.SF_EXPORT);

            m_EnableOpt.Add(SNOpt.OP_ISCHKDUPLICATE);

          m_supportTargetLabel.Add(WCLabelID.WCL_SCAN);
          m_supportTargetLabel.Add(WCLabelID.WCL_BCARD);

          m_TargetLabel = WCLabelID.WCL_BCARD;

         m_strFullName = " Image File";
         m_strShortName = "Image File";
          m_AppID = APPID.Image;

          IsOptionable = true;
      }
   }
   
   /// <summary>
   /// Export only, and the one target with IsOptionable false; it enables no options and
   /// keeps the WCL_SCAN target label from AppSetting.
   /// </summary>
   public class TextSetting : AppSetting
   {
      public TextSetting()
      {
            m_supportfunc.Add(SNSupportFunc.SF_EXPORT);

          m_supportTargetLabel.Add(WCLabelID.WCL_SCAN);
          m_supportTargetLabel.Add(WCLabelID.WCL_BCARD);
          
         m_strFullName = " Text File";
         m_strShortName = "Text File";
         m_AppID = APPID.Text;

         IsOptionable = false;
      }
   }
}
