using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// List of attachments, one C_Attachment control each, top to bottom. Clicking one opens it in
    /// FormAttachment.
    /// </summary>
    public partial class C_AttachmentsPanel : UserControl
    {
        private List<Attachment> _attachments = new List<Attachment>();
        private bool _preview;
        private DataRow _rowDetail;

        /// <summary>
        /// Creates the panel as a component of the container.
        /// </summary>
        public C_AttachmentsPanel(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        #region "Event Declarations"

        /// <summary>
        /// Arguments of BeforeShow.
        /// </summary>
        public class BeforeShowAttachmentEventArgs : EventArgs
        {
            private bool _cancel;

            /// <summary>Set to true to stop the attachment being shown.</summary>
            public bool Cancel
            {
                get { return _cancel; }
                set { _cancel = value; }
            }
        }

        /// <summary>
        /// Handler of BeforeShow.
        /// </summary>
        public delegate void BeforeShowEventHandler(object sender, BeforeShowAttachmentEventArgs e);

        /// <summary>
        /// Raised before a clicked attachment is shown; Cancel stops it.
        /// </summary>
        public event BeforeShowEventHandler BeforeShow;

        #endregion

        #region "Attachments"

        /// <summary>
        /// Gets or sets the attachments shown (the compose window sends this list).
        /// </summary>
        [Browsable(false)]
        public List<Attachment> Attachments
        {
            get { return _attachments; }
            set { _attachments = value; }
        }

        /// <summary>
        /// Adds the attachment to the list and shows it, with its picture when preview is true.
        /// </summary>
        public void AddFromAttachment(Attachment attachment, bool preview)
        {
            C_Attachment c_Attachment = new C_Attachment(attachment);
            c_Attachment.Minimized = !preview;
            c_Attachment.Dock = DockStyle.Top;
            c_Attachment.OnAttachmentClick += c_Attachment_OnAttachmentClick;
            _attachments.Add(attachment);
            Controls.Add(c_Attachment);
            // Top-docked controls stack from the last child up, so the newest goes to index 0 to
            // appear at the bottom.
            c_Attachment.BringToFront();
        }

        /// <summary>
        /// Removes all attachment controls and empties the list; dispose also disposes the
        /// attachments and their streams.
        /// </summary>
        public void AttachmentsClear(bool dispose)
        {
            foreach (C_Attachment c_Attachment in GetSelectedAttachments(true))
            {
                Controls.Remove(c_Attachment);
                c_Attachment.DisposeAll(dispose);
            }
            _attachments.Clear();
        }

        /// <summary>
        /// Returns the checked attachment controls, or all of them, in the order shown.
        /// </summary>
        public List<C_Attachment> GetSelectedAttachments(bool allAttachments)
        {
            List<C_Attachment> c_Attachments = new List<C_Attachment>();
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                C_Attachment c_Attachment = (C_Attachment)Controls[i];
                if (allAttachments || c_Attachment.checkBoxAttachment.Checked)
                {
                    c_Attachments.Add(c_Attachment);
                }
            }
            return c_Attachments;
        }

        /// <summary>
        /// Gets the checked attachment controls.
        /// </summary>
        [Browsable(false)]
        public List<C_Attachment> SelectedAttachments
        {
            get { return GetSelectedAttachments(false); }
        }

        /// <summary>
        /// Gets or sets whether pictures are shown.
        /// </summary>
        [Browsable(true)]
        public bool Preview
        {
            get { return _preview; }
            set
            {
                _preview = value;
                foreach (C_Attachment c_Attachment in Controls)
                {
                    c_Attachment.Minimized = !value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the message row; setting it shows the attachments of its Source.
        /// </summary>
        [Browsable(false)]
        public DataRow RowDetail
        {
            get { return _rowDetail; }
            set
            {
                _rowDetail = value;
                AttachmentsClear(true);
                if (value != null && value["Source"] is byte[])
                {
                    foreach (Attachment attachment in new C_Mime((byte[])value["Source"], Encoding.UTF8).Attachments)
                    {
                        AddFromAttachment(attachment, _preview);
                    }
                }
            }
        }

        private void c_Attachment_OnAttachmentClick(C_Attachment.TEventHandlerArgs args)
        {
            if (BeforeShow != null)
            {
                BeforeShowAttachmentEventArgs e = new BeforeShowAttachmentEventArgs();
                BeforeShow(this, e);
                if (e.Cancel) return;
            }
            FormAttachment formAttachment = new FormAttachment(GetSelectedAttachments(true));
            formAttachment.ShowAttachment(args.Attachment);
        }

        #endregion
    }
}
