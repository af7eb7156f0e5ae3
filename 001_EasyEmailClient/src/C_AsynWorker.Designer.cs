namespace EasyEmailClient
{
    partial class C_AsynWorker
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.backgroundWorkerSyncFolder = new System.ComponentModel.BackgroundWorker();
            // 
            // backgroundWorkerSyncFolder
            // 
            this.backgroundWorkerSyncFolder.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSyncFolder_DoWork);
            this.backgroundWorkerSyncFolder.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSyncFolder_RunWorkerCompleted);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker backgroundWorkerSyncFolder;
    }
}
