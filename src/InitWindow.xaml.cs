/*
 * Shows a startup window whose progress bar follows a BackgroundWorker that runs WSSystem
 * initialization off the UI thread. Loading the window starts the worker. The worker reports 10
 * percent and passes itself, the parent handle and this window to Initial. It then pads the run to
 * at least two seconds from construction, and the completed handler logs any exception that
 * Initial threw and closes the window.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace WSBSystem {
    /// <summary>
    /// Interaction logic for InitWindow.xaml
    /// </summary>
    public partial class InitWindow : System.Windows.Window {
        IntPtr m_hParentWnd = IntPtr.Zero;
        DateTime m_initTime = new DateTime();
        public InitWindow(System.IntPtr hWnd) {
            // Taken before InitializeComponent so that the two-second minimum counts from
            // construction.
            m_initTime = DateTime.Now;
            InitializeComponent();
            m_hParentWnd = hWnd;
        }

        private void button1_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        BackgroundWorker backgroundWorker;

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

            // DoWork runs on a pool thread, while ProgressChanged and RunWorkerCompleted come back
            // on the UI thread, which is why they may touch the progress bar and close the window.
            backgroundWorker.RunWorkerAsync();
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.ReportProgress(10);

            WSSystem.GetSystem().Initial(ref worker, m_hParentWnd, this);

            TimeSpan ts = WSBUtility.WSUtility.GetTimeDef(m_initTime, DateTime.Now);
            // Keeps the window up for at least 2000 ms: if the span is 600 ms it sleeps 1400 ms,
            // and at 2000 ms or more it does not wait.
            if (ts.TotalMilliseconds < 2000) {
                System.Threading.Thread.Sleep(2000 - (int)ts.TotalMilliseconds);
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            progressBar1.Value = e.ProgressPercentage;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error != null)
                WSSystem.GetSystem().WriteLog("Startup", WSBUtility.LOG_LEVEL.LL_ERROR, "System initial exception e:" + e.Error.Message);
            this.Close();
        }
    }
}
