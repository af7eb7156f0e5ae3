namespace EasyEmailClient
{
    partial class FormFilterEditor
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelFilterName = new System.Windows.Forms.Label();
            this.textBoxFilterName = new System.Windows.Forms.TextBox();
            this.labelFoldersApply = new System.Windows.Forms.Label();
            this.comboBoxFoldersApply = new System.Windows.Forms.ComboBox();
            this.c_FilterBuilder = new EasyEmailClassLibrary.C_FilterBuilder();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.labelFilterAction = new System.Windows.Forms.Label();
            this.comboBoxFilterAction = new System.Windows.Forms.ComboBox();
            this.labelFolders = new System.Windows.Forms.Label();
            this.comboBoxFolders = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelFilterName);
            this.panelTop.Controls.Add(this.textBoxFilterName);
            this.panelTop.Controls.Add(this.labelFoldersApply);
            this.panelTop.Controls.Add(this.comboBoxFoldersApply);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(584, 64);
            // 
            // labelFilterName
            // 
            this.labelFilterName.AutoSize = true;
            this.labelFilterName.Location = new System.Drawing.Point(20, 12);
            this.labelFilterName.Name = "labelFilterName";
            this.labelFilterName.Text = "Filter name:";
            // 
            // textBoxFilterName
            // 
            this.textBoxFilterName.Location = new System.Drawing.Point(160, 9);
            this.textBoxFilterName.Name = "textBoxFilterName";
            this.textBoxFilterName.Size = new System.Drawing.Size(300, 20);
            this.textBoxFilterName.TabIndex = 0;
            // 
            // labelFoldersApply
            // 
            this.labelFoldersApply.AutoSize = true;
            this.labelFoldersApply.Location = new System.Drawing.Point(20, 39);
            this.labelFoldersApply.Name = "labelFoldersApply";
            this.labelFoldersApply.Text = "Apply to messages in:";
            // 
            // comboBoxFoldersApply
            // 
            this.comboBoxFoldersApply.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFoldersApply.Location = new System.Drawing.Point(160, 36);
            this.comboBoxFoldersApply.Name = "comboBoxFoldersApply";
            this.comboBoxFoldersApply.Size = new System.Drawing.Size(300, 21);
            this.comboBoxFoldersApply.TabIndex = 1;
            // 
            // c_FilterBuilder
            // 
            this.c_FilterBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_FilterBuilder.Name = "c_FilterBuilder";
            this.c_FilterBuilder.TabIndex = 2;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.labelFilterAction);
            this.panelBottom.Controls.Add(this.comboBoxFilterAction);
            this.panelBottom.Controls.Add(this.labelFolders);
            this.panelBottom.Controls.Add(this.comboBoxFolders);
            this.panelBottom.Controls.Add(this.buttonOk);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(584, 100);
            // 
            // labelFilterAction
            // 
            this.labelFilterAction.AutoSize = true;
            this.labelFilterAction.Location = new System.Drawing.Point(20, 12);
            this.labelFilterAction.Name = "labelFilterAction";
            this.labelFilterAction.Text = "Action:";
            // 
            // comboBoxFilterAction
            // 
            this.comboBoxFilterAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFilterAction.Location = new System.Drawing.Point(160, 9);
            this.comboBoxFilterAction.Name = "comboBoxFilterAction";
            this.comboBoxFilterAction.Size = new System.Drawing.Size(300, 21);
            this.comboBoxFilterAction.TabIndex = 3;
            // 
            // labelFolders
            // 
            this.labelFolders.AutoSize = true;
            this.labelFolders.Location = new System.Drawing.Point(20, 39);
            this.labelFolders.Name = "labelFolders";
            this.labelFolders.Text = "Target folder:";
            // 
            // comboBoxFolders
            // 
            this.comboBoxFolders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFolders.Location = new System.Drawing.Point(160, 36);
            this.comboBoxFolders.Name = "comboBoxFolders";
            this.comboBoxFolders.Size = new System.Drawing.Size(300, 21);
            this.comboBoxFolders.TabIndex = 4;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(404, 68);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 24);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(492, 68);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormFilterEditor
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(584, 430);
            this.Controls.Add(this.c_FilterBuilder);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.MinimizeBox = false;
            this.Name = "FormFilterEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label labelFilterName;
        internal System.Windows.Forms.TextBox textBoxFilterName;
        private System.Windows.Forms.Label labelFoldersApply;
        internal System.Windows.Forms.ComboBox comboBoxFoldersApply;
        internal EasyEmailClassLibrary.C_FilterBuilder c_FilterBuilder;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Label labelFilterAction;
        internal System.Windows.Forms.ComboBox comboBoxFilterAction;
        private System.Windows.Forms.Label labelFolders;
        internal System.Windows.Forms.ComboBox comboBoxFolders;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
