/*
 * Acts as a process-wide hub that holds the product settings, UI strings, recognition kernel,
 * scanner, event center, current project and its database, and reaches them through one registered
 * instance. Startup runs in two stages. PreInitial builds logging, product info, the shared global
 * storage and the localized country and field names. Initial, driven by a BackgroundWorker for
 * progress, then brings up the scanner, the kernel and its charset table, and the event and
 * command objects, and opens or creates a project. Card add, modify and delete go to the database
 * under the current project's DBID and then raise events. Recognition requests are queued in the
 * global object and drained by one background worker, which reports each result back through its
 * progress event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using WSBKernel;
using WCSQLDB;
using WSBGlobal;
using WSBUtility;
using WSBScan;


namespace WSBSystem
{
    public class WSSystem
    {
        #region define and const
        /// <summary>
        /// Holds the instance registered by SetSystem. PreInitial's field-name loop and the
        /// recognition worker use it through GetSystem() or m_System, not through this, so it must
        /// be registered first.
        /// </summary>
        private static WSSystem m_System;
        private DBLayer m_DB;
        private WSProduct m_Product;
        private WCProject m_CurrProj;
        private WSEvent m_Event;
        private WCGlobalObject m_GlobalObj;
        private WSCommand m_Command;
        private WSMLangUIstr m_Mlang;
        private WSKernelSet m_KernSet;
        private WSScan m_WScan;
        private WSKernel m_Kernel;
        private EnviObj m_EnviObj;
        private XGlobalStorage m_XGlobal;
        private SyncFuncSetting m_SyncSetting;
        /// <summary>
        /// Kernel and project failures end Initial and are stored here. PreInitial also sets it
        /// when product setup fails.
        /// </summary>
        private ER_InitSys m_InitRtn;
        /// <summary>
        /// Kept apart from m_InitRtn because a scanner failure is only recorded and never ends
        /// startup.
        /// </summary>
        private ER_InitSys m_ScanRtn;
        /// <summary>
        /// Set before the open or create attempt, so it holds the requested path even when that
        /// attempt fails.
        /// </summary>
        private string m_lastPrjPath;
        /// <summary>
        /// Created on the first AutoRecogCardtoDB call and reused for every later request.
        /// </summary>
        private BackgroundWorker bwKernel;
        private static StringBuilder m_csStringBuf = new StringBuilder(1024, 1024);

        #endregion
        #region methods
        /// <summary>
        /// Only copies the reference into the static field. Call it before PreInitial, because the
        /// field-name lookup there goes through GetSystem().
        /// </summary>
        public static void SetSystem(ref WSSystem rSystem)
        {
            m_System = rSystem;
        }
        public static WSSystem GetSystem()
        {
            return m_System;
        }

        public WCProject GetCurrProject()
        {
            return m_CurrProj;
        }

        /// <summary>
        /// Reads and writes the sort field of the shared XGlobalStorage instance that PreInitial
        /// installs, so it has meaning only after PreInitial.
        /// </summary>
        public WCFieldID SortField
        {
            get
            {
                return XGlobalStorage.GetGlobalX().SortField;
            }
            set
            {
                XGlobalStorage.GetGlobalX().SortField = value;
            }
        }

        /// <summary>
        /// Returns the display card from global storage. PreInitial fills it with localized field
        /// names.
        /// </summary>
        public WDisplayCard GetDisplayCard()
        {
            return XGlobalStorage.GetGlobalX().DisplayCard;
        }

        #endregion
        /// <summary>
        /// Incremented before each use, so the first recognition request gets id 1 and 0 is never
        /// handed out.
        /// </summary>
        private ulong m_ulRecogId = 0;
        public WSSystem()
        {

        }
        /// <summary>
        /// Each step is skipped when its object is null, so this may run after a partial startup.
        /// Sync settings go first, then the current project's database is closed by its DBID, then
        /// the scanner is disconnected. m_DB and m_CurrProj stay assigned.
        /// </summary>
        public void Uninitial()
        {
            if (GetSyncSetting() != null)
            {
                GetSyncSetting().Uninitial();
            }


            if (GetCurrProject() != null && GetDB() != null)
            {
                GetDB().CloseDB(GetCurrProject().DBID);

            }
            if (GetScan() != null)
                GetScan().DisConntect();
        }

        ~WSSystem()
        {

        }

        public ER_InitSys GetInitRtn()
        {
            return m_InitRtn ;
        }

        public ER_InitSys GetScanInitRtn()
        {
            return m_ScanRtn;
        }

        public string GetLastPrjPath()
        {
            return m_lastPrjPath;
        }

        /// <summary>
        /// Needs a current project. Copies its picture, main and temp folders into the shared
        /// environment so that later file work uses the newly opened project's folders.
        /// </summary>
        public void UpdatePicPath()
        {
            //更改圖檔路徑
            m_EnviObj.PicPath = GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_PIC_RELATIVE);
            m_EnviObj.ProjectPath = GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_MAIN_PATH);
            m_EnviObj.TempPath = GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_TEMP);
        }

        /// <summary>
        /// Each object is built only while its field is still null, so a repeated call reuses what
        /// already exists and retries what failed. The log path is reset on every call, and the
        /// country and field-name loops run again each time.
        /// </summary>
        public bool PreInitial()
        {
            ulong lLevel;
            if (m_EnviObj == null)
            {
                m_EnviObj = new EnviObj();
                m_EnviObj.LogPath = WSProduct.GetDefaultLogPath();
                // A registry level of 0 counts as unset. Warning is then chosen and written back;
                // if that write fails, debug is used. For example, 0 with a failed write gives
                // LL_DEBUG, and 3 is cast directly to LOG_LEVEL.
                lLevel = SystemRegKey.GetLogLevel();
                if (lLevel == 0)
                {
                    m_EnviObj.SystemLogLevel = LOG_LEVEL.LL_WARNING;
                    if (!SystemRegKey.WriteLevel((ulong)m_EnviObj.SystemLogLevel))
                        m_EnviObj.SystemLogLevel = LOG_LEVEL.LL_DEBUG;
                }
                else
                {
                    m_EnviObj.SystemLogLevel = (LOG_LEVEL)lLevel;
                }
            }


            m_EnviObj.LogPath = WSProduct.GetDefaultLogPath();
            this.WriteLog("Startup",LOG_LEVEL.LL_DEBUG,"worldcard 7 StartUp");
            //-- product info
            if (m_Product == null)
            {
                m_Product = new WSProduct(m_EnviObj);
                if (m_Product == null)
                {
                    this.WriteLog("Startup",LOG_LEVEL.LL_ERROR, "WSProduct canont init");
                    return false;
                }

                // A failed product init clears m_Product so a later call retries it, and it sets
                // m_InitRtn. The other failure paths in this method return false without touching
                // m_InitRtn.
                if (m_Product.Initial() == false)
                {
                    m_Product = null;
                    this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "System initial Product FAIL");
                    m_InitRtn = ER_InitSys.ER_IS_OBJECT_INFO_INITFAIL;
                    return false;
                }
                this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin start scan module ");
            }


            //-- globalobj info
            if (m_GlobalObj == null)
            {
                m_GlobalObj = new WCGlobalObject();
                if (m_GlobalObj == null)
                {
                    this.WriteLog("Startup",LOG_LEVEL.LL_ERROR, "WCGlobalObject canont init");
                    return false;
                }
            }

            //-- language info
            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin language init");
            //-- create
            if (m_Mlang == null)
            {
                try
                {
                    // Reaching this point means m_Product exists, because a failed product setup
                    // has already returned. Both a false Initial and an exception leave m_Mlang
                    // null, so later string lookups return an empty string.
                    m_Mlang = new WSMLangUIstr(
                        m_Product.GetPath(ProductFolderID.PF_LANGUAGE),
                        m_EnviObj);

                    if (m_Mlang.Initial() == false)
                    {
                        m_Mlang = null;
                        this.WriteLog("Startup",LOG_LEVEL.LL_ERROR, "WSMLangUIstr INIT FAIL");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    m_Mlang = null;
                    this.WriteLog("Startup",LOG_LEVEL.LL_ERROR, "WSMLangUIstr INIT exception e:" + e.Message);
                    return false;
                }
            }

            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin check register init");
            //-- kernel x
            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin KernelGlobalStorage init");
            if (m_XGlobal == null)
            {
                // The storage is registered with SetGlobalX before the product flags are copied,
                // because those writes go through GetGlobalX().
                m_XGlobal = new XGlobalStorage(m_EnviObj);
                XGlobalStorage.SetGlobalX(m_XGlobal);
                XGlobalStorage.GetGlobalX().ProductUICharSet = GetProduct().UILanguage;
                XGlobalStorage.GetGlobalX().IsDislpayCorpateNum = GetProduct().IsDislpayCorpateNum;
                XGlobalStorage.GetGlobalX().IsDisplayMiddleName = GetProduct().IsDisplayMiddleName;
                XGlobalStorage.GetGlobalX().IsDisplayPhonetic = GetProduct().IsDisplayPhonetic;
                XGlobalStorage.GetGlobalX().IsAsia = GetProduct().IsAsia;
                if (m_XGlobal == null)
                {
                    this.WriteLog("Startup",LOG_LEVEL.LL_ERROR, "KernelGlobalStorage X INIT FAIL");
                    return false;
                }
            }



            //-- 取得每一種語系的國碼名稱
            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin Country code init");
            // Each UI charset is paired with each country, and the country's name is looked up in
            // CountryCode.mlg by its id. Only non-empty names are added under (charset, key). With
            // 2 charsets and 5 countries this makes 10 lookups. No names are added when the
            // language object is missing, because GetUIString then returns an empty string.
            XCountryCode c;
            c = XGlobalStorage.GetGlobalX().CountryCode;
            for (int i = 0; i < c.UICount; i++)
            {
                WCUI_CharSet ucs;
                ucs = c.GetUIByIdx(i);
                for (int j = 0; j < c.CountryCount; j++)
                {
                    String key;
                    key = c.GetKey(j);
                    MLG_COUNTRYCODE.strID id;
                    id = c.GetID(j);
                    String str;
                    str = GetUIString("CountryCode.mlg", (int)id, ucs);
                    if (str != null && str.Length > 0)
                    {
                        c.Add(ucs, key, str);
                    }
                }
            }

            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin field Name  init");
            {
                // The display card is initialized first, then each of its field ids gets a name
                // from WSBCARDFIELD.MLG in the product UI language. A null name is skipped, but an
                // empty string is still added.
                WDisplayCard dc;
                dc = XGlobalStorage.GetGlobalX().DisplayCard;
                dc.Init();
                int i, n;
                n = dc.FieldCount;
                MLG_WSBCARDFIELD.strID fid;
                for (i = 0; i < n; i++)
                {
                    fid = dc.GetFieldAt(i);
                    string s;
                    s = GetSystem().GetUIString("WSBCARDFIELD.MLG",(int)fid);
                    if (s != null)
                        dc.AddField(fid, s);
                }
            }

            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "Preinit final");
            return true;
        }

        /// <summary>
        /// Requires a successful PreInitial, because GetProduct() and m_EnviObj are used directly.
        /// Progress is reported at 20, 30, 50, 70 and 100, so the worker must have
        /// WorkerReportsProgress set, or ReportProgress throws. The first kernel or project failure
        /// is returned. A scanner failure only sets m_ScanRtn.
        /// </summary>
        public ER_InitSys Initial(
            ref BackgroundWorker worker,
            IntPtr hWnd,
            Window rParentWnd)
        {
          worker.ReportProgress(20);
          this.WriteLog("Startup",LOG_LEVEL.LL_DEBUG, "System initial start up");
          worker.ReportProgress(30);

            //----------------------
            //Scan
            //-------------------------
           
            WSKernel.ER_OPEN rerOpen;
            // m_ScanRtn starts as success. When the product does not support scanning, the WSScan
            // object is kept but never initialized.
            if (m_WScan == null)
            {
                m_WScan = new WSScan();
                m_ScanRtn = ER_InitSys.ER_IS_SUCESS;
                if (GetProduct().IsSupportScan)
                {
                    if(m_WScan.Initial(hWnd) == false)
                    {
                        // Internal-failure and not-supported errors discard the scanner object, so
                        // GetScan() returns null and Uninitial skips the disconnect. Any other
                        // error code keeps the object and counts as success.
                        switch (m_WScan.GetLastError())
                        {
                            case WSScan.WScanError.WSE_INIT_INTERNAL_FAIL :
                                m_WScan = null;
                                this.WriteLog("Startup", LOG_LEVEL.LL_ERROR, "WSE_INIT_INTERNAL_FAIL");
                                m_ScanRtn = ER_InitSys.ER_IS_SCAN_INITFAIL;
                                break;
                            case WSScan.WScanError.WSE_INIT_PRODUCT_NOT_SUPPORT :
                                m_WScan = null;
                                this.WriteLog("Startup", LOG_LEVEL.LL_ERROR, "WSE_INIT_PRODUCT_NOT_SUPPORT");
                                m_ScanRtn = ER_InitSys.ER_IS_SCANPRODUCT_NOT_SUPPORT;
                                break;
                            default :
                                this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "WSE_INIT_SUCCESS");
                                m_ScanRtn = ER_InitSys.ER_IS_SUCESS;
                                break;
                        }
                    }
                }
                else
                {
                    this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "product not support scan func");
                }
            }


            worker.ReportProgress(50);
            
            //----------------------
            //recoge
            //-------------------------
            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin kernel init");
            if (m_Kernel == null)
            {
                // The kernel object is kept even when Open fails, so a later Initial call skips
                // this block; InitialKernelLib reopens that same object.
                m_Kernel = new WSKernel(m_EnviObj);
                rerOpen = m_Kernel.Open();

                // Only OK sets success; the five listed codes end Initial with a kernel failure.
                // Any other code leaves m_InitRtn as it was, and the serial step below runs only
                // if that value is success.
                switch (rerOpen)
                {
                    case WSKernel.ER_OPEN.RES_OPENED:
                    case WSKernel.ER_OPEN.INVALID_SERIAL:
                    case WSKernel.ER_OPEN.ENGINE_FILE_DAMAGE:
                    case WSKernel.ER_OPEN.INVALID_PARA:
                    case WSKernel.ER_OPEN.SERIAL_IS_EXPIRED:
                        this.WriteLog("Startup", LOG_LEVEL.LL_ERROR, "Kernel init rtn=" + rerOpen);
                        m_InitRtn = ER_InitSys.ER_IS_KERNEL_INIT_FAIL;
                        return m_InitRtn;
                    case WSKernel.ER_OPEN.OK:
                        m_InitRtn = ER_InitSys.ER_IS_SUCESS;
                        break;
                }

                if (m_InitRtn == ER_InitSys.ER_IS_SUCESS)
                {
                    WSKernel.ER_SS er = WSKernel.ER_SS.SERIAL_IS_EXPIRED;
                    string Serial = "YOUR_KERNEL_SERIAL_NUMBER";


                    // The serial string is converted to ANSI characters before it is set. OK keeps
                    // success; the three listed codes end Initial with a serial failure.
                    er = m_Kernel.SetSerialNumber(WSUtility.UniStrToAnsiChar(Serial));
                    switch (er)
                    {
                        case WSKernel.ER_SS.OK:
                             m_InitRtn = ER_InitSys.ER_IS_SUCESS;
                            break;
                        case WSKernel.ER_SS.INVALID_SERIAL:
                        case WSKernel.ER_SS.INVALID_PARA:
                        case WSKernel.ER_SS.SERIAL_IS_EXPIRED:
                            this.WriteLog("Startup",LOG_LEVEL.LL_ERROR, "Kernel setserial rtn=" + er);
                            m_InitRtn = ER_InitSys.ER_IS_KERNEL_SERIAL_FAIL;
                            return m_InitRtn;
                    }
                }
            }

            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin kerset init");
            //----------------------
            //recoge set
            //-------------------------
            if (m_KernSet == null)
            {
                m_KernSet = new WSKernelSet();
            }


            // GetAllCharSet fills a 255-entry buffer. Each entry is validated, and a zero result
            // skips that slot. For each valid charset, two region lists (flag true and flag false)
            // are read into their own 255-entry buffers and stored with the charset's localized
            // language name.
            ushort[] csu = new ushort[255];
            WSKernel.GetAllCharSet(csu);
            for(int i=0; i < csu.Length; i++)
            {
                ushort[] reg, tReg;
                reg = new ushort[255];
                tReg = new ushort[255];
                WRECOG_CharSet cs;
                cs = WSKernel.CheckRowCharsetIDValidate(csu[i]);
                if (cs != 0)
                {
                    String scName;
                    // The language string id is found by converting the charset enum's name with
                    // MLG_WSBLANGUAGE.GetIDByString, so the enum names and the string table must
                    // agree.
                    scName = this.GetUIString("WSBLANGUAGE.MLG",
                     (int)PPMlang.MLG_WSBLANGUAGE.GetIDByString(cs.ToString()));
                    m_Kernel.GetRegionByCharSetID(csu[i],
                        reg, true); 
                    m_Kernel.GetRegionByCharSetID(csu[i],
                        tReg, false); 
                    m_KernSet.SetRegIDbyCharSetID(csu[i],scName,reg,tReg);
                        
                }

            }



            //-- init event center
            if (m_Event == null)
                m_Event = new WSEvent();

            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "begin project init");
            worker.ReportProgress(70);

            //-- command object
            if (m_Command == null)
                m_Command = new WSCommand();



            // Opens the registry's last project or creates the default one. On failure Initial
            // returns before CreateSyncSetting, so GetSyncSetting() stays null.
            m_InitRtn = InitialProject(rParentWnd);

            if (m_InitRtn != ER_InitSys.ER_IS_SUCESS)
            {
                this.WriteLog("Startup", LOG_LEVEL.LL_ERROR, "InitialProject fail" + m_InitRtn);
                return m_InitRtn;
            }

            CreateSyncSetting();


            worker.ReportProgress(100);
            this.WriteLog("Startup", LOG_LEVEL.LL_DEBUG, "system init finish");
            return ER_InitSys.ER_IS_SUCESS;

        }

        /// <summary>
        /// Creates and initializes the sync settings once; later calls do nothing.
        /// </summary>
        public void CreateSyncSetting()
        {
            if (m_SyncSetting == null)
            {
                m_SyncSetting = new SyncFuncSetting();
                m_SyncSetting.Initial();
            }
        }

        /// <summary>
        /// Forwards the card and the SQL state to the event center together with the query id.
        /// Needs m_Event from Initial.
        /// </summary>
        public void ReturnQueryCard(Guid QueryID, ref WSCard aCard, SQLCommandState state)
        {
            GetEvent().NotifyGetCard(this, QueryID, aCard, state);
        }

        //--------------------------------------------------------------------
        public ulong AutoRecogCardtoDB(XRecogParam aParam)
        {
            // The id is stamped on the request before it is queued, and the same id is returned.
            // Listeners can match later events to it: the first call returns 1, the second 2. The
            // worker is started only once; it polls the queue, so queueing after the start is
            // enough.
            m_ulRecogId++;
            aParam.RecogID = m_ulRecogId;
            if (bwKernel == null)
            {
                bwKernel = new BackgroundWorker();
                bwKernel.WorkerReportsProgress = true;
                bwKernel.WorkerSupportsCancellation = true;
                bwKernel.DoWork += new DoWorkEventHandler(DoWorkKernelThread);
                bwKernel.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
                bwKernel.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

                bwKernel.RunWorkerAsync();
            }
            GetGlobalObj().AddToRecoging(aParam);
            return m_ulRecogId;
        }

        /// <summary>
        /// BackgroundWorker raises this on the context that started it, so the card events here
        /// come from there rather than from the worker thread. Only percentage 1 carries a request.
        /// Only successful requests raise an event: inserted or recognized-only, depending on
        /// IsInsertToDB. Failed requests raise none.
        /// </summary>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            XRecogParam effectParam;
            if (e.ProgressPercentage == 1)
            {
                effectParam = (XRecogParam)e.UserState;
                if (effectParam.Success == true)
                {
                    if (effectParam.IsInsertToDB == true)
                    {
                        GetSystem().GetEvent().NotifyCardInserted(this,
                           effectParam.Card, effectParam.RecogID);
                    }
                    else
                    {
                        GetSystem().GetEvent().NotifyCardRecoged(this,
                           effectParam.Card, effectParam.RecogID);
                    }

                }
            }
        }

        //-------------------------------------------------------
        private void DoWorkKernelThread(object sender, DoWorkEventArgs e)
        {
            // The sender is the BackgroundWorker object we need it to
            // report progress and check for cancellation.


            BackgroundWorker worker = sender as BackgroundWorker;
            // Start the time-consuming iterative calculations...
            for (; ; ) // infinitely
            {
                // Check if there is a request to cancel
                if (worker.CancellationPending)
                {
                    // Marks the run as cancelled and leaves the loop, which otherwise only ends by
                    // returning here.
                    e.Cancel = true;
                    return;
                }

                //----------------------
                if (GetGlobalObj().RecogingCount > 0)
                {
                    bool bOk;
                    XRecogParam aparam;
                    WSCard aCard;
                    WSKernel.ER_REG er ;     	//the Recoge Engine return result
                    // May return null even while RecogingCount is above zero; the loop then simply
                    // polls again.
                    aparam = GetGlobalObj().GetUnRecogParam();
                    if (aparam != null)
                    {
                        aCard = new WSCard(CARD_USE_FOR.CARD_USE_FOR_ADD);

                        try
                        {
                            // Uses the registered instance's kernel. The label and category are
                            // copied onto the card whatever the recognition result.
                            er = m_System.GetKernel().AutoRecogCard(
                                aparam.FrontFile,
                                aparam.BackFile,
                                aparam.FrontCharset,
                                aparam.BackCharset,
                                ref aCard);
                            aCard.LabelID = aparam.LabelID;
                            aCard.Category.AddCate(aparam.CateID,"");
                            // Any non-zero engine result counts as a failed recognition.
                            if (er != 0)
                            {
                                aparam.Success = false;
                            }
                            else
                            {
                                if (!aCard.IsValidate())
                                {
                                    WriteLog("System", LOG_LEVEL.LL_ERROR, "Recogine card is not validate");
                                    aparam.Success = false;
                                }
                                else
                                {
                                    // Extra info is packed before storing. AddCard runs with
                                    // messages and notifications off, because the insert event is
                                    // raised later from the progress handler with the recognition
                                    // id.
                                    aCard.PackExtraInfo();
                                    if (aparam.IsInsertToDB == true)
                                    {
                                        bOk = GetSystem().AddCard(ref aCard, false, false);
                                       if (bOk == true)
                                       {
                                           aparam.Success = true;
                                       }
                                       else aparam.Success = false;
                                    }
                                    else aparam.Success = true;
                               }
                            }
                        }
                        catch (Exception ex)
                        {
                            // a failed card is finished like any other, so the worker goes on with the rest
                            WriteLog("System", LOG_LEVEL.LL_ERROR, "Recognize card exception e:" + ex.Message);
                            aparam.Success = false;
                        }

                        // CardID and Card are filled only on success, so a failed request reaches
                        // the handler without a card.
                        if (aparam.Success == true)
                        {
                            aparam.CardID = aCard.CardID;
                            aparam.Card = aCard;
                        }

                        // Marks the request finished, then reports it with percentage 1, the value
                        // the progress handler checks for.
                        GetGlobalObj().FinishRecogParam( aparam);
                        worker.ReportProgress(1, aparam);
                    }
                }
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// The database is closed before the project, because CloseDataBase needs the project still
        /// opened and its DBID. The in-memory card collection is cleared even when no project was
        /// open.
        /// </summary>
        public void CloseCurrProject()
        {
            if (m_CurrProj != null)
            {
                //--關掉資料庫
                CloseDataBase();

                //--關掉專案
                m_CurrProj.CloseProject();

                m_CurrProj = null;
            }

            //--刪除內容很重要喔
            GetGlobalObj().CardCollection.Clear();
            
        }

        /// <summary>
        /// A null name is logged and throws. The existing WCProject object is reused if there is
        /// one. True is returned only when the project opens and its database opens. A failed
        /// registry write is only logged, and the other open results return false.
        /// </summary>
        public bool OpenExistProject(string strProjectName, Window rParentWnd)
        {
            bool blRtn = false;

            if (strProjectName == null)
            {
                WriteLog("System", LOG_LEVEL.LL_FATAL, "OpenExistProject parameter error");
                throw new Exception("OpenExistProject parameter error");
            }

            if (m_CurrProj == null)
            {
                m_CurrProj = new WCProject(m_EnviObj);
            }

            //儲存最後一個專案路徑 --為了新建時使用
            m_lastPrjPath = strProjectName;

            switch (m_CurrProj.OpenProject(strProjectName))
            {
                case WCProject.OpenProjErrorID.WCP_CREATED_FAILED:
                    this.WriteLog("System", LOG_LEVEL.LL_FATAL, "OpenExistProject WCP_CREATED_FAILED Name = " + strProjectName);
                    break;
                case WCProject.OpenProjErrorID.WCP_LOAD_SETTING_FAIL:
                    this.WriteLog("System", LOG_LEVEL.LL_FATAL, "OpenExistProject WCP_LOAD_SETTING_FAIL Name = " + strProjectName);
                    break;
                case WCProject.OpenProjErrorID.WCP_OPENED_SUCCESS:
                     //--開啟資料庫
                    
                    if (OpenDataBase(rParentWnd))
                    {
                        //--將路徑寫入registry
                        if (SystemRegKey.WriteLastProject(strProjectName) == false)
                        {
                            this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "WriteLastProject fail");
                        }

                        //--更改圖檔路徑
                        UpdatePicPath();
                        blRtn = true;
                    }
                    break;
            }


            return blRtn;
        }

        public WSEvent GetEvent()
        {
            return m_Event;
        }

        public WSCommand GetCommand()
        {
            return m_Command;
        }

        public DBLayer GetDB()
        {
            return m_DB;
        }

        /// <summary>
        /// Each To, CC and BCC card becomes a recipient with its MailSent address and its Tag as
        /// display name. Each attachment card adds three files: front picture, back picture and
        /// general attachment text, so two cards give six attachments. After the dialog returns,
        /// each attachment card's RemoveAttmentFile runs whatever the dialog result.
        /// </summary>
        public bool SendMail(List<WSCard> rTo, List<WSCard> rCC, List<WSCard> rBCC, List<WSCard> rAttachment)
        {
            bool Success = false;

            List<MailRecipient> listRecipient = new List<MailRecipient>();
            List<MailAttachment> listAttachment = new List<MailAttachment>();

            if (rTo != null)
            {
                foreach (WSCard xcard in rTo)
                {
                    MailRecipient re = new MailRecipient(xcard.MailSent, "", MailRecipient.MailRecipientType.MAPI_TO);
                    re._displayName = xcard.Tag;
                    listRecipient.Add(re);
                }
            }

            if (rCC != null)
            {
                foreach (WSCard xcard in rCC)
                {
                    MailRecipient re = new MailRecipient(xcard.MailSent, "", MailRecipient.MailRecipientType.MAPI_CC);
                    re._displayName = xcard.Tag;
                    listRecipient.Add(re);
                }
            }

            if (rBCC != null)
            {
                foreach (WSCard xcard in rBCC)
                {
                    MailRecipient re = new MailRecipient(xcard.MailSent, "", MailRecipient.MailRecipientType.MAPI_BCC);
                    re._displayName = xcard.Tag;
                    listRecipient.Add(re);
                }
            }

            if (rAttachment != null)
            {
                foreach (WSCard xcard in rAttachment)
                {
                    listAttachment.Add(new MailAttachment(xcard.Front_Pic));
                    listAttachment.Add(new MailAttachment(xcard.Back_Pic));
                    listAttachment.Add(new MailAttachment(xcard.GeneralAttachmentText));
                }
            }


            MapiInter wm = new MapiInter("", "", listAttachment, listRecipient);
            Success = wm.ShowDialog();

            if (rAttachment != null)
            {
                foreach (WSCard xcard in rAttachment)
                {
                    xcard.RemoveAttmentFile();
                }
            }


            return Success;


        }

        public EnviObj EnviObj
        {
            get
            {
                return m_EnviObj;
            }
        }

        /// <summary>
        /// Returns false without a message when the database, project or global object is missing.
        /// On success the card is also removed from the in-memory collection; the delete and
        /// category-count events are raised only when bWithNotify is set. A message box appears
        /// only on a database failure with bWithMsg set.
        /// </summary>
        public bool DeleteCard(WSCard rCard, bool bWithMsg = false, bool bWithNotify = true)
        {
            WSResult rtn;
            if (GetDB() != null && GetCurrProject() != null &&
                GetGlobalObj() != null)
            {
                rtn = GetDB().DeleteCard(GetCurrProject().DBID, rCard);
                if (rtn.Success)
                {
                    //--
                    GetGlobalObj().CardCollection.Delete(rCard);
                    if (bWithNotify)
                    {
                        GetEvent().NotifyCardDelete(this, rCard);
                        GetEvent().NotifyUpdateAllCategoryNumber(this, null);
                    }

                    //--
                    return true;
                }
                else
                {
                    if (bWithMsg)
                    {
                        ShowMessageBox("無法刪除名片:" + rCard.Tag,
                            System.Windows.MessageBoxButton.OK);
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Marks the card for adding before the database call. Unlike DeleteCard, it does not touch
        /// the in-memory card collection. The recognition worker calls this with both flags false.
        /// </summary>
        public bool AddCard(ref WSCard rCard, bool bWithMsg = false, bool bWithNotify = true)
        {
            WSResult rtn;
            if (GetDB() != null && GetCurrProject() != null &&
                GetGlobalObj() != null)
            {
                rCard.UserFor = CARD_USE_FOR.CARD_USE_FOR_ADD;
                rtn = GetDB().AddCard(GetCurrProject().DBID, rCard);
                if (rtn.Success)
                {
                    //--
                    if (bWithNotify)
                    {
                        GetEvent().NotifyCardInserted(this, rCard);
                        GetEvent().NotifyUpdateAllCategoryNumber(this, null);
                    }

                    //--
                    return true;
                }
                else
                {
                    if (bWithMsg)
                    {
                        ShowMessageBox("無法新增名片:" + rCard.Tag,
                            System.Windows.MessageBoxButton.OK);
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Marks the card for update and stores it with SetCard. The rules for missing objects,
        /// messages and events match AddCard.
        /// </summary>
        public bool ModifyCard(WSCard rCard, bool bWithMsg = false, bool bWithNotify = true)
        {
            WSResult rtn;
            if (GetDB() != null && GetCurrProject() != null &&
                GetGlobalObj() != null)
            {
                rCard.UserFor = CARD_USE_FOR.CARD_USE_FOR_SET;
                rtn = GetDB().SetCard(GetCurrProject().DBID, rCard);
                if (rtn.Success)
                {
                    //--
                    if (bWithNotify)
                    {
                        GetEvent().NotifyCardModify(this, rCard);
                        GetEvent().NotifyUpdateAllCategoryNumber(this, null);
                    }

                    //--
                    return true;
                }
                else
                {
                    if (bWithMsg)
                    {
                        ShowMessageBox("無法修改名片:" + rCard.Tag,
                            System.Windows.MessageBoxButton.OK);
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the product name as the caption, so it needs m_Product. The owner-less overload is
        /// used when owner is null.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText,
           MessageBoxButton button = MessageBoxButton.OK,
           Window owner = null,
           MessageBoxImage icon = MessageBoxImage.None)
        {
            if (owner == null)
                return MessageBox.Show(messageBoxText, GetProduct().ProductName, button, icon);
            else
                return MessageBox.Show(owner, messageBoxText, GetProduct().ProductName, button, icon);
        }

        /// <summary>
        /// Returns an empty string when the language object is missing. Otherwise it looks the id
        /// up in the product's UI language, cast to uint.
        /// </summary>
        public string GetUIString(string strMsgFile, int uID)
        {
            if (m_Mlang != null)
                return m_Mlang.GetUIString(strMsgFile, uID, (uint)GetProduct().UILanguage);
            else
                return "";
        }

        /// <summary>
        /// Same as the overload above, but with a caller-chosen charset; PreInitial uses it for the
        /// country names of every UI charset.
        /// </summary>
        public string GetUIString(string strMsgFile, int uID, WCUI_CharSet wCharset)
        {
            if (m_Mlang != null)
                return m_Mlang.GetUIString(strMsgFile, uID, (uint)wCharset);
            else
                return "";
        }

        /// <summary>
        /// Passes the format arguments through to WSLog, with the shared environment supplying the
        /// log path and level set in PreInitial.
        /// </summary>
        public void WriteLog(string stFileName, LOG_LEVEL nLevel, string stMsg, params object[] args)
        {
            WSLog.WriteLog(this.EnviObj,stFileName, nLevel, stMsg, args);
        }

        public void WriteLog(string stFileName, LOG_LEVEL nLevel,string stMsg)
        {
            WSLog.WriteLog(this.EnviObj, stFileName, nLevel, stMsg);
        }

        /// <summary>
        /// A null or empty path is logged and throws. The project is created with the product's
        /// default kernel charset plus the passport charset. If it already exists, it is opened
        /// instead, and a failure there gives the create-exist error. A new project counts as
        /// success only when its database also opens.
        /// </summary>
        public ER_InitSys CreateNewProject(string strPath, Window rParentWnd)
        {

            ER_InitSys rtn = ER_InitSys.ER_IS_SUCESS;
            //--
            if (strPath == null || strPath.Length == 0)
            {
                WriteLog("startup", LOG_LEVEL.LL_ERROR, "create path null");
                throw new Exception("create path null");
            }

            if (m_CurrProj == null)
            {
                m_CurrProj = new WCProject(m_EnviObj);
            }

            //儲存最後一個專案路徑 --為了新建時使用
            m_lastPrjPath = strPath;



            switch (m_CurrProj.NewProject(strPath, 
                this.GetProduct().GetDefaultKernelCharset(),
                WRECOG_CharSet.CHARSET_PASSPORT))
            {
                case WCProject.CreateProjErrorID.WCP_ALREADY_EXISTS:
                    this.WriteLog("startup", LOG_LEVEL.LL_WARNING, "WCP_ALREADY_EXISTS");
                    //--開啟原本存在的專案
                    if (OpenExistProject(strPath, rParentWnd) == false)
                    {
                        this.WriteLog("startup", LOG_LEVEL.LL_WARNING, "OpenExistProject fail");
                        rtn = ER_InitSys.ER_IS_PROJECT_CREATE_EXIST_ERROR;
                    }
                    else
                        rtn = ER_InitSys.ER_IS_SUCESS;



                    break;
                case WCProject.CreateProjErrorID.WCP_CREATED_FAILED:
                case WCProject.CreateProjErrorID.WCP_WRITE_FAILED:
                    this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "WriteLastProject fail");
                    rtn = ER_InitSys.ER_IS_PROJECT_CANOT_CRATEED;
                    break;
                case WCProject.CreateProjErrorID.WCP_CREATED_SUCCESS:
                    this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "create success");
                    //--開啟資料庫
                    if (OpenDataBase(rParentWnd))
                    {
                        //--將路徑寫入registry
                        if (SystemRegKey.WriteLastProject(strPath) == false)
                        {
                            this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "WriteLastProject fail");
                        }

                        //--更改圖檔路徑
                        UpdatePicPath();

                        rtn = ER_InitSys.ER_IS_SUCESS;
                    }
                    else rtn = ER_InitSys.ER_IS_PROJECT_CANOT_CRATEED;
                    break;
            }

            return rtn;


        }

        /// <summary>
        /// Returns early when there is no project or it is not opened. Otherwise it closes the
        /// database by DBID, drops the database layer so the next OpenDataBase builds a new one,
        /// and resets DBID to the default Guid.
        /// </summary>
        public void CloseDataBase()
        {
            this.WriteLog("Close", LOG_LEVEL.LL_DEBUG, "OpenDataBase start");
            if (m_CurrProj == null)
                return;

            if (m_CurrProj.IsOpened() == false)
            {
                return;
            }

            if (m_DB != null)
                m_DB.CloseDB(m_CurrProj.DBID);
            m_DB = null;
            m_CurrProj.DBID = new Guid();
        }

        /// <summary>
        /// Needs an opened current project. The database layer is created once and reused. An
        /// existing file is opened without conversion, and a missing file is created from its
        /// directory and file name. A returned guid becomes the project's DBID. Failures after the
        /// layer exists set m_DB to null.
        /// </summary>
        public bool OpenDataBase(Window rParentWnd)
        {
            this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "OpenDataBase start");
            if (m_CurrProj == null) return false;
            if (m_CurrProj.IsOpened() == false)
            {
                this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "OpenDataBase fail project not opened = null");
                return false;
            }
            this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "OpenDataBase check 1");
            //--

            try
            {
                if (m_DB == null)
                {
                    m_DB = new DBLayer(m_EnviObj);
                }
            }
            catch (Exception e)
            {
                this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "OpenDataBase check 2 exception e:" + e.Message);
                return false;
            }

            string dbname;

            dbname = GetCurrProject().GetPath(WCProject.ProjectFolderID.WCP_DATABASE_FILE);
            if (File.Exists(dbname))
            {
                Guid guid = Guid.Empty;
                this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "OpenDataBase before open db");
                try
                {
                    WSResult wsr;
                    wsr = GetDB().OpenDB(dbname,
                        GetProduct().GetSupportDBLabelList(), false,
                        ref guid);
                    if (wsr.Success == false)
                    {
                        //是資料庫是舊版7.25 本版建立
                        //轉換新版 
                        this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "OpenDataBase fail");
                        // Only the old-version code leads to a second OpenDB with conversion
                        // turned on. Its success path returns directly, setting DBID and the
                        // read-only flag the same way. Any other failure clears m_DB and returns
                        // false.
                        if (wsr.RetCode == (int)SQLCommandState.SQL_Error_Database_Old_Ver )
                        {
                            this.WriteLog("startup", LOG_LEVEL.LL_WARNING, "OpenDataBase convert msg=" + wsr.RetMsg);
                            wsr = GetDB().OpenDB(dbname,
                            GetProduct().GetSupportDBLabelList(), true,
                            ref guid);
                            if (wsr.Success == false)
                            {
                                this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "OpenDataBase fail msg=" + wsr.RetMsg);
                                m_DB = null;
                                return false;
                            }
                            else
                            {
                                //--
                                GetCurrProject().DBID = guid;
                                //--
                                if (wsr.RetCode == (int)SQLCommandState.SQL_Error_Readonly)
                                    GetCurrProject().IsReadOnly = true;
                                return true;
                            }
                        }

                        this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "OpenDataBase fail msg=" + wsr.RetMsg);
                        m_DB = null;
                        return false;
                    }
                    else
                    {
                        this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "OpenDataBase success");
                        GetCurrProject().DBID = guid;
                        // RetCode can report read-only even when Success is true: the database is
                        // open, but the project is marked read-only.
                        if (wsr.RetCode == (int)SQLCommandState.SQL_Error_Readonly )
                        {
                            this.WriteLog("startup", LOG_LEVEL.LL_WARNING, "OpenDataBase readonly ");
                            GetCurrProject().IsReadOnly = true;
                        }
                    }

                }
                catch (Exception e)
                {
                    this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "OpenDataBase exception e: " + e.Message);
                    return false;
                }
            }
            else
            {
                Guid guid = Guid.Empty;
                this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "OpenDataBase before create db");
                try
                {
                    WSResult wsr;
                    wsr = GetDB().CreateDB(System.IO.Path.GetDirectoryName(dbname), System.IO.Path.GetFileName(dbname),
                        GetProduct().GetSupportDBLabelList(), out guid);
                    if (wsr.Success == false)
                    {
                        this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "CreateFile fail msg=" + wsr.RetMsg);
                        m_DB = null;
                        return false;
                    }
                    GetCurrProject().DBID = guid;
                    this.WriteLog("startup", LOG_LEVEL.LL_DEBUG, "OpenDataBase create db success");
                }
                catch (Exception e)
                {
                    this.WriteLog("startup", LOG_LEVEL.LL_ERROR, "OpenDataBase exception e: " + e.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The last project path comes from the registry. When none is stored, a project is created
        /// in the product's default project folder. When one is stored but cannot be opened, the
        /// result is a cannot-open error, with no fallback to creating one.
        /// </summary>
        public ER_InitSys InitialProject(Window rParentWnd)
        {
            ER_InitSys rtn;
            if (m_CurrProj == null)
            {

                m_CurrProj = new WCProject(m_EnviObj);
            }

            //--
            rtn = ER_InitSys.ER_IS_SUCESS;
            string strOpen;
            strOpen = SystemRegKey.GetLastProject();
            bool ret = false;

            if (strOpen == null)
            {
                //--default prj path:project/name1
                strOpen = GetProduct().GetPath(ProductFolderID.PF_PROJECT);
                rtn = CreateNewProject(strOpen,rParentWnd);
            }
            else
            {
                ret = OpenExistProject(strOpen,rParentWnd);
                if (!ret)
                    rtn = ER_InitSys.ER_IS_PROJECT_CANNT_OPEND ;
            }

            return rtn;
        }


        /// <summary>
        /// Reopens the kernel object that Initial created; both m_Kernel and m_KernSet must already
        /// exist. Unlike Initial, an Open failure does not return early. Any serial result other
        /// than OK counts as failure. The charset table is refilled only when both steps succeed.
        /// </summary>
        public ER_InitSys InitialKernelLib()
        {
            ER_InitSys rtn = ER_InitSys.ER_IS_SUCESS;


            WSKernel.ER_OPEN er;
            er = m_Kernel.Open();
            switch (er)
            {
                case WSKernel.ER_OPEN.RES_OPENED:
                case WSKernel.ER_OPEN.INVALID_SERIAL:
                case WSKernel.ER_OPEN.ENGINE_FILE_DAMAGE:
                case WSKernel.ER_OPEN.INVALID_PARA:
                case WSKernel.ER_OPEN.SERIAL_IS_EXPIRED:
                    WriteLog("System", LOG_LEVEL.LL_FATAL, "Kernel Init Error = {0}", (int)er);
                    rtn = ER_InitSys.ER_IS_KERNEL_INIT_FAIL;
                    break;
                case WSKernel.ER_OPEN.OK:
                    rtn = ER_InitSys.ER_IS_SUCESS;
                    break;
            }


            if (rtn == ER_InitSys.ER_IS_SUCESS)
            {
                WSKernel.ER_SS er1 = WSKernel.ER_SS.SERIAL_IS_EXPIRED;
                string Serial =
                        "YOUR_KERNEL_SERIAL_NUMBER";

                if ((
                    er1 = m_Kernel.SetSerialNumber(WSUtility.UniStrToAnsiChar(Serial))
                ) != WSKernel.ER_SS.OK)
                {
                    WriteLog("System", LOG_LEVEL.LL_FATAL, "Kernel Init Error = {0}", er1);
                    rtn = ER_InitSys.ER_IS_KERNEL_SERIAL_FAIL;
                }



            }

            if (rtn == ER_InitSys.ER_IS_SUCESS)
            {
                //----------------------
                //recoge set
                //-------------------------


               
                ushort[] csu = new ushort[255];
                WSKernel.GetAllCharSet(csu);
                for (int i = 0; i < csu.Length; i++)
                {
                    ushort[] reg, tReg;
                    reg = new ushort[255];
                    tReg = new ushort[255];
                    WRECOG_CharSet cs;
                    cs = WSKernel.CheckRowCharsetIDValidate(csu[i]);
                    if (cs != 0)
                    {
                        m_Kernel.GetRegionByCharSetID(csu[i],
                            reg, true);
                        m_Kernel.GetRegionByCharSetID(csu[i],
                            tReg, false);
                        String scName;
                        scName = this.GetUIString("WSBLANGUAGE.MLG",
                         (int)PPMlang.MLG_WSBLANGUAGE.GetIDByString(cs.ToString()));
                        m_KernSet.SetRegIDbyCharSetID(csu[i], scName, reg, tReg);
                    }
                }
            }
            return rtn;
        }

        public WSKernel GetKernel()
        {
            return m_Kernel;
        }

        public WSKernelSet GetKernelSet()
        {
            return m_KernSet;
        }

        /// <summary>
        /// Returns the same WSKernelSet object as GetKernelSet.
        /// </summary>
        public WSKernelSet GetSupportRecogKernel()
        {
            return m_KernSet;
        }


        public WCGlobalObject GetGlobalObj()
        {
            return m_GlobalObj;
        }

        public SyncFuncSetting GetSyncSetting()
        {
            return m_SyncSetting;
        }

        public WSScan GetScan()
        {
            return m_WScan;
        }

        public WSProduct GetProduct()
        {
            return m_Product;
        }

    
        
        #region define


        /// <summary>
        /// Numbering starts at 1, and each later member adds one, so APP_PACK is 7.
        /// </summary>
        public enum APP_STRINGID
        {
            APP_PRODUCTNAME = 1,
            APP_COMPANY, 
            APP_CURRENTFILE,
            APP_VER_MAJ,
            APP_VER_SUB,
            APP_VER,
            APP_PACK
        }

        public enum APP_METRIC_VALUE
        {
	        APP_LANGID=1
        }


        #endregion

        #region property
        /// <summary>
        /// PreInitial fills the country table of the global storage, not this property.
        /// </summary>
        public XCountryCode CountryCode
        {
            get;
            set;
        }
        #endregion
    }
}
