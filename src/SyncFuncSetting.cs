/*
 * Creates one settings object per exchange target and keeps each as a typed property and in an
 * indexed list for enumeration. Only the Outlook and Google settings are loaded by Initial and
 * saved by Uninitial; the others keep their defaults in memory.
 */
using System.Collections.Generic;
using WSBKernel;
using WSBUtility;

namespace WSBSystem
{
 public class SyncFuncSetting
 {
    /// <summary>
    /// The constructor fixes the order: index 0 is Google, 1 Outlook, 2 WCXF, 3 Image and 4 Text.
    /// </summary>
    List<AppSetting> m_rList = new List<AppSetting>();
    OutlookSetting m_OutlookSetting = null;
    GoogleSetting m_GoogleSetting = null;
    ImageSetting m_ImageSetting = null;
    TextSetting m_TextSetting = null;
    WCXFSetting m_WCXFSetting = null;

    public OutlookSetting OutlookSetting { get { return m_OutlookSetting; } }
    public GoogleSetting GoogleSetting { get { return m_GoogleSetting; } }
    public WCXFSetting WCXFSetting { get { return m_WCXFSetting; } }
    public TextSetting TextSetting { get { return m_TextSetting; } }
    public ImageSetting ImageSetting { get { return m_ImageSetting; } }

    public int Count {get { return m_rList.Count; } }

    /// <summary>
    /// There is no range check, so an index outside 0 to Count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public AppSetting GetByIdx(int nIdx) { return m_rList[nIdx]; }
   
   public SyncFuncSetting() {
      m_OutlookSetting = new OutlookSetting();
      m_GoogleSetting = new GoogleSetting();
      m_WCXFSetting = new WCXFSetting();
      m_TextSetting = new TextSetting();
      m_ImageSetting = new ImageSetting();

      m_rList.Add( m_GoogleSetting );
      m_rList.Add(m_OutlookSetting );
      m_rList.Add(m_WCXFSetting );
      m_rList.Add(m_ImageSetting );
      m_rList.Add(m_TextSetting );
      
      
   }
   
   /// <summary>
   /// Needs WSSystem and its current project, because Init reads the per-target setting file.
   /// </summary>
   public void Initial()
   {
      if( m_OutlookSetting != null )
      {
         m_OutlookSetting.Init();
      }
            
      if( m_GoogleSetting != null )
      {
         m_GoogleSetting.Init();
      }
                  
   }
   
   public void Uninitial()
   {
      if( m_OutlookSetting != null )
      {
         m_OutlookSetting.UnInit();
      }
            
      if( m_GoogleSetting != null )
      {
         m_GoogleSetting.UnInit();
      }    
   }
 }
}
