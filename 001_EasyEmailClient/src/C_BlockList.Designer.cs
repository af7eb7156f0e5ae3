namespace EasyEmailClient
{
    partial class C_BlockList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.dataGridViewBlockList = new System.Windows.Forms.DataGridView();
            this.ColumnEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnFromEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFromDomain = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBlockList)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Padding = new System.Windows.Forms.Padding(3, 6, 0, 6);
            this.labelTitle.Size = new System.Drawing.Size(460, 26);
            // 
            // dataGridViewBlockList
            // 
            this.dataGridViewBlockList.AutoGenerateColumns = false;
            this.dataGridViewBlockList.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewBlockList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnabled,
            this.ColumnFromEmail,
            this.ColumnFromDomain,
            this.ColumnDescription});
            this.dataGridViewBlockList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewBlockList.Name = "dataGridViewBlockList";
            this.dataGridViewBlockList.RowHeadersWidth = 24;
            this.dataGridViewBlockList.TabIndex = 0;
            this.dataGridViewBlockList.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewBlockList_UserDeletingRow);
            // 
            // ColumnEnabled
            // 
            this.ColumnEnabled.DataPropertyName = "Enabled";
            this.ColumnEnabled.FalseValue = "False";
            this.ColumnEnabled.HeaderText = "Enabled";
            this.ColumnEnabled.Name = "ColumnEnabled";
            this.ColumnEnabled.TrueValue = "True";
            this.ColumnEnabled.Width = 60;
            // 
            // ColumnFromEmail
            // 
            this.ColumnFromEmail.DataPropertyName = "FromEmail";
            this.ColumnFromEmail.HeaderText = "E-mail";
            this.ColumnFromEmail.Name = "ColumnFromEmail";
            this.ColumnFromEmail.Width = 160;
            // 
            // ColumnFromDomain
            // 
            this.ColumnFromDomain.DataPropertyName = "FromDomain";
            this.ColumnFromDomain.HeaderText = "Domain";
            this.ColumnFromDomain.Name = "ColumnFromDomain";
            this.ColumnFromDomain.Width = 110;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDescription.DataPropertyName = "Description";
            this.ColumnDescription.HeaderText = "Description";
            this.ColumnDescription.Name = "ColumnDescription";
            // 
            // C_BlockList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewBlockList);
            this.Controls.Add(this.labelTitle);
            this.Name = "C_BlockList";
            this.Size = new System.Drawing.Size(460, 300);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBlockList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.DataGridView dataGridViewBlockList;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFromEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFromDomain;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescription;
    }
}
