namespace EasyEmailClient
{
    partial class FormEmailTemplate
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
            this.components = new System.ComponentModel.Container();
            this.bindingSourceTemplates = new System.Windows.Forms.BindingSource(this.components);
            this.listBoxTemplates = new System.Windows.Forms.ListBox();
            this.panelTemplate = new System.Windows.Forms.Panel();
            this.labelTemplateName = new System.Windows.Forms.Label();
            this.textBoxTemplateName = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.textBoxFrom = new System.Windows.Forms.TextBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.textBoxTo = new System.Windows.Forms.TextBox();
            this.labelSubject = new System.Windows.Forms.Label();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.checkBoxDefault = new System.Windows.Forms.CheckBox();
            this.labelTemplateText = new System.Windows.Forms.Label();
            this.textBoxTemplateText = new System.Windows.Forms.TextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTemplates)).BeginInit();
            this.panelTemplate.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingSourceTemplates
            // 
            this.bindingSourceTemplates.CurrentChanged += new System.EventHandler(this.bindingSourceTemplates_CurrentChanged);
            // 
            // listBoxTemplates
            // 
            this.listBoxTemplates.Dock = System.Windows.Forms.DockStyle.Left;
            this.listBoxTemplates.IntegralHeight = false;
            this.listBoxTemplates.Name = "listBoxTemplates";
            this.listBoxTemplates.Size = new System.Drawing.Size(160, 400);
            this.listBoxTemplates.TabIndex = 0;
            // 
            // panelTemplate
            // 
            this.panelTemplate.Controls.Add(this.labelTemplateName);
            this.panelTemplate.Controls.Add(this.textBoxTemplateName);
            this.panelTemplate.Controls.Add(this.labelDescription);
            this.panelTemplate.Controls.Add(this.textBoxDescription);
            this.panelTemplate.Controls.Add(this.labelFrom);
            this.panelTemplate.Controls.Add(this.textBoxFrom);
            this.panelTemplate.Controls.Add(this.labelTo);
            this.panelTemplate.Controls.Add(this.textBoxTo);
            this.panelTemplate.Controls.Add(this.labelSubject);
            this.panelTemplate.Controls.Add(this.textBoxSubject);
            this.panelTemplate.Controls.Add(this.checkBoxDefault);
            this.panelTemplate.Controls.Add(this.labelTemplateText);
            this.panelTemplate.Controls.Add(this.textBoxTemplateText);
            this.panelTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTemplate.Name = "panelTemplate";
            this.panelTemplate.Size = new System.Drawing.Size(440, 400);
            this.panelTemplate.TabIndex = 1;
            // 
            // labelTemplateName
            // 
            this.labelTemplateName.AutoSize = true;
            this.labelTemplateName.Location = new System.Drawing.Point(8, 11);
            this.labelTemplateName.Name = "labelTemplateName";
            this.labelTemplateName.Text = "Name:";
            // 
            // textBoxTemplateName
            // 
            this.textBoxTemplateName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxTemplateName.Location = new System.Drawing.Point(90, 8);
            this.textBoxTemplateName.Name = "textBoxTemplateName";
            this.textBoxTemplateName.Size = new System.Drawing.Size(340, 20);
            this.textBoxTemplateName.TabIndex = 0;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(8, 37);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Text = "Description:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxDescription.Location = new System.Drawing.Point(90, 34);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(340, 20);
            this.textBoxDescription.TabIndex = 1;
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(8, 63);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Text = "From:";
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxFrom.Location = new System.Drawing.Point(90, 60);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(340, 20);
            this.textBoxFrom.TabIndex = 2;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(8, 89);
            this.labelTo.Name = "labelTo";
            this.labelTo.Text = "To:";
            // 
            // textBoxTo
            // 
            this.textBoxTo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxTo.Location = new System.Drawing.Point(90, 86);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(340, 20);
            this.textBoxTo.TabIndex = 3;
            // 
            // labelSubject
            // 
            this.labelSubject.AutoSize = true;
            this.labelSubject.Location = new System.Drawing.Point(8, 115);
            this.labelSubject.Name = "labelSubject";
            this.labelSubject.Text = "Subject:";
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxSubject.Location = new System.Drawing.Point(90, 112);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(340, 20);
            this.textBoxSubject.TabIndex = 4;
            // 
            // checkBoxDefault
            // 
            this.checkBoxDefault.AutoSize = true;
            this.checkBoxDefault.Location = new System.Drawing.Point(90, 138);
            this.checkBoxDefault.Name = "checkBoxDefault";
            this.checkBoxDefault.TabIndex = 5;
            this.checkBoxDefault.Text = "Default template";
            this.checkBoxDefault.Click += new System.EventHandler(this.checkBoxDefault_Click);
            // 
            // labelTemplateText
            // 
            this.labelTemplateText.AutoSize = true;
            this.labelTemplateText.Location = new System.Drawing.Point(8, 164);
            this.labelTemplateText.Name = "labelTemplateText";
            this.labelTemplateText.Text = "Text (%body% = message text):";
            // 
            // textBoxTemplateText
            // 
            this.textBoxTemplateText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxTemplateText.Location = new System.Drawing.Point(8, 182);
            this.textBoxTemplateText.Multiline = true;
            this.textBoxTemplateText.Name = "textBoxTemplateText";
            this.textBoxTemplateText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxTemplateText.Size = new System.Drawing.Size(422, 210);
            this.textBoxTemplateText.TabIndex = 6;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonNew);
            this.panelButtons.Controls.Add(this.buttonDelete);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(600, 36);
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(6, 6);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(72, 24);
            this.buttonNew.TabIndex = 10;
            this.buttonNew.Text = "New";
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(84, 6);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(72, 24);
            this.buttonDelete.TabIndex = 11;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(428, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 24);
            this.buttonOk.TabIndex = 12;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(514, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel";
            // 
            // FormEmailTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(600, 436);
            this.Controls.Add(this.panelTemplate);
            this.Controls.Add(this.listBoxTemplates);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.Name = "FormEmailTemplate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "E-mail templates";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTemplates)).EndInit();
            this.panelTemplate.ResumeLayout(false);
            this.panelTemplate.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSourceTemplates;
        private System.Windows.Forms.ListBox listBoxTemplates;
        private System.Windows.Forms.Panel panelTemplate;
        private System.Windows.Forms.Label labelTemplateName;
        private System.Windows.Forms.TextBox textBoxTemplateName;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.TextBox textBoxFrom;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.TextBox textBoxTo;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.CheckBox checkBoxDefault;
        private System.Windows.Forms.Label labelTemplateText;
        private System.Windows.Forms.TextBox textBoxTemplateText;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
