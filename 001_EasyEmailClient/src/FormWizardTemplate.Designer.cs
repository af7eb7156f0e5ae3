namespace EasyEmailClient
{
    partial class FormWizardTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_TabControlWizard = new EasyEmailClient.C_TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.c_LineSeparatorWizard = new EasyEmailClient.C_LineSeparator();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelNextBack = new System.Windows.Forms.Panel();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.panelCancel = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.c_TabControlWizard.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelNextBack.SuspendLayout();
            this.panelCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_TabControlWizard
            // 
            this.c_TabControlWizard.Controls.Add(this.tabPage1);
            this.c_TabControlWizard.Controls.Add(this.tabPage2);
            this.c_TabControlWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c_TabControlWizard.Location = new System.Drawing.Point(0, 0);
            this.c_TabControlWizard.Name = "c_TabControlWizard";
            this.c_TabControlWizard.SelectedIndex = 0;
            this.c_TabControlWizard.Size = new System.Drawing.Size(520, 357);
            this.c_TabControlWizard.TabIndex = 0;
            this.c_TabControlWizard.SelectedIndexChanged += new System.EventHandler(this.c_TabControlWizard_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // c_LineSeparatorWizard
            // 
            this.c_LineSeparatorWizard.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.c_LineSeparatorWizard.Location = new System.Drawing.Point(0, 357);
            this.c_LineSeparatorWizard.Name = "c_LineSeparatorWizard";
            this.c_LineSeparatorWizard.Size = new System.Drawing.Size(520, 3);
            this.c_LineSeparatorWizard.TabIndex = 1;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.panelNextBack);
            this.panelButtons.Controls.Add(this.panelCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 360);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(520, 40);
            this.panelButtons.TabIndex = 2;
            // 
            // panelNextBack
            // 
            this.panelNextBack.Controls.Add(this.buttonBack);
            this.panelNextBack.Controls.Add(this.buttonNext);
            this.panelNextBack.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelNextBack.Name = "panelNextBack";
            this.panelNextBack.Size = new System.Drawing.Size(170, 40);
            this.panelNextBack.TabIndex = 0;
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(8, 8);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(75, 23);
            this.buttonBack.TabIndex = 0;
            this.buttonBack.Text = "< &Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(88, 8);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "&Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // panelCancel
            // 
            this.panelCancel.Controls.Add(this.buttonCancel);
            this.panelCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelCancel.Name = "panelCancel";
            this.panelCancel.Size = new System.Drawing.Size(90, 40);
            this.panelCancel.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(4, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormWizardTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 400);
            this.Controls.Add(this.c_TabControlWizard);
            this.Controls.Add(this.c_LineSeparatorWizard);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWizardTemplate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.c_TabControlWizard.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelNextBack.ResumeLayout(false);
            this.panelCancel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected EasyEmailClient.C_TabControl c_TabControlWizard;
        protected System.Windows.Forms.TabPage tabPage1;
        protected System.Windows.Forms.TabPage tabPage2;
        protected EasyEmailClient.C_LineSeparator c_LineSeparatorWizard;
        protected System.Windows.Forms.Panel panelButtons;
        protected System.Windows.Forms.Panel panelNextBack;
        protected System.Windows.Forms.Button buttonBack;
        protected System.Windows.Forms.Button buttonNext;
        protected System.Windows.Forms.Panel panelCancel;
        protected System.Windows.Forms.Button buttonCancel;
    }
}
