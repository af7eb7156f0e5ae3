/*
 * Wraps an attachments panel with save and remove buttons, a select-all check box and a preview
 * check box. Saving raises BeforeSave, which can cancel, then takes the current selection, lets
 * the user pick a folder, stores that folder in the user settings, saves each attachment there and
 * opens the folder. Removing drops each attachment from both the panel's Attachments list and its
 * child controls, then hides this control once no children are left. BeforeShow from the inner
 * panel is passed on to this control's subscribers, and the Settings class at the end holds the
 * remembered save folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

namespace EasyEmailClassLibrary
{
    public partial class C_AttachmentPanelButtons : UserControl
    {
        /// <summary>
        /// Backs ReadOnly. It only changes which buttons show and how the save button is laid out,
        /// so nothing else reads it.
        /// </summary>
        private bool _readOnly = false;

        public C_AttachmentPanelButtons()
        {
            InitializeComponent();
            // The inner attachments panel is disposed here as well. Any exception from that call
            // is swallowed so that disposing this control never throws.
            this.Disposed += C_AttachmentPanelButtons_Disposed;
        }

        void C_AttachmentPanelButtons_Disposed(object sender, EventArgs e)
        {
            try
            {
                c_AttachmentsPanel.Dispose();
            }
            catch { }
        }

        #region "Event Declarations"

        /// <summary>
        /// Handlers of BeforeSave set Cancel to true to stop a save before any message box or
        /// folder dialog appears.
        /// </summary>
        public class BeforeSaveAttachmentEventArgs : EventArgs
        {
            private bool _cancel;
            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }
        }

        public delegate void BeforeSaveEventHandler(object sender, BeforeSaveAttachmentEventArgs e);
        public event BeforeSaveEventHandler BeforeSave;

        public event C_AttachmentsPanel.BeforeShowEventHandler BeforeShow;

        #endregion

        #region "Panel Attachment"

        private void checkBoxAll_CheckedChanged(object sender, EventArgs e)
        {
            // Every child of the inner panel must be a C_Attachment, because the foreach casts
            // each control to that type. Each child's own check box is set to the select-all
            // state.
            foreach (C_Attachment c_Attachment in c_AttachmentsPanel.Controls)
            {
                c_Attachment.checkBoxAttachment.Checked = checkBoxAll.Checked;
            }
        }

        [Browsable(true)]
        public bool Preview
        {
            get { return checkBoxPreview.Checked; }
            set { checkBoxPreview.Checked = value; }
        }      

        #endregion

        #region "Attachments Buttons"

        private void buttonSaveAttachment_Click(object sender, EventArgs e)
        {
            SaveSelectedAttachments(false);
        }

        /// <summary>
        /// When allAttachments is false and nothing is selected, the user is asked whether to go
        /// on. Yes falls back to GetSelectedAttachments(true), and No returns without saving.
        /// </summary>
        public void SaveSelectedAttachments(bool allAttachments)
        {
            // Raise Event
            if (BeforeSave != null)
            {
                BeforeSaveAttachmentEventArgs be = new BeforeSaveAttachmentEventArgs();
                // Handlers run in order on one shared args object, so a later handler can override
                // an earlier Cancel.
                BeforeSave(this, be);
                if (be.Cancel) return;
            }

            List<C_Attachment> c_Attachments = c_AttachmentsPanel.SelectedAttachments;
            if (allAttachments)
            {
                c_Attachments = c_AttachmentsPanel.GetSelectedAttachments(true);
            }
            else
            {
                // No Selections, the user selected the button instead of the small button included in the attachments panel
                if (c_Attachments.Count <= 0)
                {
                    DialogResult dr = MessageBox.Show(C_Localization.GetResouceString("NoAttachmentSelected"), C_Localization.GetResouceString("NoAttachmentSelectedTitle"), MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        c_Attachments = c_AttachmentsPanel.GetSelectedAttachments(true);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // The dialog opens at the last folder the user chose, because SelectedPath is seeded
            // from the stored setting when the control is built.
            DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The chosen folder is written back and saved at once, so the next dialog, even in
                // a later session, starts there.
                EasyEmailClassLibrary.Properties.Settings.Default.AttachmentsSelectedFolder = folderBrowserDialog.SelectedPath;
                EasyEmailClassLibrary.Properties.Settings.Default.Save();

                foreach (C_Attachment c_Attachment in c_Attachments)
                {
                    // If one attachment's save returns Cancel, the remaining attachments are
                    // skipped. The folder is still opened afterwards.
                    DialogResult saveResult = c_Attachment.SaveAttachment(folderBrowserDialog.SelectedPath);
                    if (saveResult == DialogResult.Cancel)
                    {
                        break;
                    }
                }
                // Starting a process on a folder path opens it in the shell. This also runs when
                // saving stopped early.
                Process.Start(folderBrowserDialog.SelectedPath);
            }          
        }

        public void RemoveSelectedAttachments(bool allAttachments)
        {
            List<C_Attachment> c_Attachments = c_AttachmentsPanel.SelectedAttachments;
            if (allAttachments)
            {
                c_Attachments = c_AttachmentsPanel.GetSelectedAttachments(true);
            }
            else
            {
                // No Selections, the user selected the button instead of the small button included in the attachments panel
                if (c_Attachments.Count <= 0)
                {
                    DialogResult drsel = MessageBox.Show(C_Localization.GetResouceString("NoAttachmentSelected"), C_Localization.GetResouceString("NoAttachmentSelectedTitle"), MessageBoxButtons.YesNo);
                    if (drsel == DialogResult.Yes)
                    {
                        c_Attachments = c_AttachmentsPanel.GetSelectedAttachments(true);
                    }
                    else
                    {
                        return;
                    }
                }
            }

            foreach (C_Attachment c_Attachment in c_Attachments)
            {
                try
                {
                    // The control is removed and disposed only when its Attachment was really in
                    // the list. Errors for one item are swallowed so the loop goes on with the
                    // rest.
                    bool removed = c_AttachmentsPanel.Attachments.Remove(c_Attachment.Attachment);
                    if (removed)
                    {
                        c_AttachmentsPanel.Controls.Remove(c_Attachment);
                        c_Attachment.Dispose();
                    }

                }
                catch { } 
            }

            // No Visible attachments, hide this control
            this.Visible = c_AttachmentsPanel.Controls.Count > 0;
        }

        private void checkBoxPreview_CheckedChanged(object sender, EventArgs e)
        {
            c_AttachmentsPanel.Preview = checkBoxPreview.Checked;
        }

        private void buttonRemoveAttachment_Click(object sender, EventArgs e)
        {
            RemoveSelectedAttachments(false);
        }

        [Browsable(true)]
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                _readOnly = value;

                // Read-only mode hides the remove button and lets the save button fill the panel.
                // It also swaps the save button's text for a longer localized label, and clearing
                // the mode restores the left-docked short label.
                buttonRemoveAttachment.Visible = !value;
                if (_readOnly)
                {
                    buttonSaveAttachment.Dock = DockStyle.Fill;
                    buttonSaveAttachment.Text = C_Localization.GetResouceString("ButtonSaveAttachments");
                }
                else
                {
                    buttonSaveAttachment.Dock = DockStyle.Left;
                    buttonSaveAttachment.Text = C_Localization.GetResouceString("ButtonSave");
                }
            }
        }

        #endregion

        #region "C_AttachmentsPanel"

        /// <summary>
        /// The original sender, which is the inner panel, is passed through unchanged. Subscribers
        /// can also change the same event args the inner panel will see.
        /// </summary>
        private void c_AttachmentsPanel_BeforeShow(object sender, C_AttachmentsPanel.BeforeShowAttachmentEventArgs e)
        {
            if (BeforeShow != null)
            {
                this.BeforeShow(sender, e);
            }
        }

        #endregion
    }

    #region "Settings"

    namespace Properties
    {
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
        internal sealed class Settings :
            global::System.Configuration.ApplicationSettingsBase
        {

            /// <summary>
            /// A single shared instance is wrapped by ApplicationSettingsBase.Synchronized, so
            /// reads and writes from different threads go through one synchronized object.
            /// </summary>
            private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

            public static Settings Default
            {
                get
                {
                    return defaultInstance;
                }
            }

            /// <summary>
            /// The setting is user-scoped with an empty default, so each user gets their own
            /// remembered folder once Save is called.
            /// </summary>
            [global::System.Configuration.UserScopedSettingAttribute()]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.Configuration.DefaultSettingValueAttribute("")]
            public string AttachmentsSelectedFolder
            {
                get
                {
                    return ((string)(this["AttachmentsSelectedFolder"]));
                }
                set
                {
                    this["AttachmentsSelectedFolder"] = value;
                }
            }
        }
    }

    #endregion

}
