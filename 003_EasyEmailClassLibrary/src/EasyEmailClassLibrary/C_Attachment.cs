/*
 * A WinForms control that shows one mail attachment as a name link above an optional 128x128 image
 * preview, built either from a LumiSoft MIME entity or from a System.Net.Mail.Attachment. Both
 * paths end with a System.Net.Mail.Attachment whose content sits in the shared _msAttachment
 * stream. ImageFromAttachment decodes that stream into a Bitmap when the media type mentions
 * "image". HaveImage and Minimized together decide whether the preview is visible. The save
 * methods rewind the content stream and copy it to disk, and DisposeAll releases the attachment,
 * image and stream.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LumiSoft.Net.MIME;
using System.IO;
using System.ComponentModel;
using System.Net.Mail;
using System.Collections.Generic;

namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Attachment
    /// </summary>     
    /// 
    public class C_Attachment : UserControl
    {
        /// <summary>
        /// Event argument that carries the control whose name link or picture was clicked, so a
        /// handler shared by many controls can tell them apart.
        /// </summary>
        public class TEventHandlerArgs
        {
            private C_Attachment _attachment;

            public TEventHandlerArgs(C_Attachment attachment)
            {
                this._attachment = attachment;
            }
            public C_Attachment Attachment
            {
                get { return this._attachment; }
            }
        }

        public delegate void EventHandlerAttachmentClick(TEventHandlerArgs args);

        public delegate void SetVisible();

        /// <summary>
        /// Raised through DoAttachmentClick from both the link label and the picture box click
        /// handlers.
        /// </summary>
        public event EventHandlerAttachmentClick OnAttachmentClick;
        /// <summary>
        /// Backing field of Attachment; ParseFromEntity assigns it directly for single-part bodies
        /// so the property setter's label and image logic does not run there.
        /// </summary>
        private System.Net.Mail.Attachment _attachment = null;
        /// <summary>
        /// Stream that holds the attachment bytes; it is the same stream the attachment reads from,
        /// so image decoding and saving both move its Position.
        /// </summary>
        private System.IO.Stream _msAttachment = null;
        private System.IO.Stream streamImage = null;

        /// <summary>
        /// Set to false while content is being built and back to true at the end, even when
        /// building failed.
        /// </summary>
        private volatile bool _isDone = false;
        private volatile bool _haveImage = false;
        private volatile bool _minimized = false;

        /// <summary>
        /// Raw body bytes of a single-part entity, held only while ParseFromEntity wraps them in a
        /// stream, then cleared.
        /// </summary>
        private byte[] _attachmentContent = null;
        private Image _image = null;
        private Exception _exception = null;

        public C_Attachment()
        {        
            InitializeComponent();
        }

        /// <summary>
        /// Builds the control from a parsed MIME entity; the label, attachment and preview all come
        /// from ParseFromEntity.
        /// </summary>
        public C_Attachment(LumiSoft.Net.MIME.MIME_Entity mimeEntity)
        {
            this._isDone = false;

            this.InitializeComponent();
            // The designer loads a placeholder resource into the picture box; it is disposed and
            // cleared so that only a decoded attachment image is ever shown.
            this.pictureBoxImage.Image.Dispose();
            this.pictureBoxImage.Image = null;

            this.ParseFromEntity(mimeEntity);
        }

        public C_Attachment(System.Net.Mail.Attachment attachment)
        {
            this._isDone = false;

            try
            {
                this.InitializeComponent();
            }
            catch { }

            try
            {
                this.pictureBoxImage.Image.Dispose();
                this.pictureBoxImage.Image = null;
            }
            catch { }

            // The setter fills the label, captures the content stream, tries to decode an image
            // and sets _isDone; a null attachment only produces a message box.
            this.Attachment = attachment;
            if (this.Attachment != null)
                this._msAttachment = this.Attachment.ContentStream;
            else
                MessageBox.Show(Properties.Resources.NoAttachment);
        }

        /// <summary>
        /// Gets exception occured when constructing image.
        /// </summary>
        public Exception Exception
        {
            get { return this._exception; }
        }

        public void DoVisibleFun()
        {
        }

        private SetVisible DoVisible = delegate { };

        /// <summary>
        /// Gets if attachment contains image and image is constructed.
        /// </summary>

        
        public bool HaveImage
        {
            get {
                return _haveImage;
                
            }
            // Setting true shows the preview unless the control is minimized; setting false leaves
            // the current visibility as it is.
            set
            {
                _haveImage = value;
                try
                {
                    if (_haveImage)
                    {
                        if (!_minimized)
                        {
                            this.pictureBoxImage.Visible = true;
                        }
                        else
                        {
                            this.pictureBoxImage.Visible = false;
                        }
                    }
                }
                catch { }
            }

        }

        public bool Minimized
        {
            get
            {
                return _minimized;

            }
            // Minimizing always hides the preview; restoring shows it only when an image was
            // decoded.
            set
            {
                _minimized = value;
                try
                {
                    if (_minimized)
                    {
                        this.pictureBoxImage.Visible = false;
                    }
                    else if (_haveImage)
                    {
                        this.pictureBoxImage.Visible = true;
                    }
                }
                catch { }
            }

        }

        /// <summary>
        /// Gets is attachment construction complete.
        /// </summary>
        public bool IsDone
        {
            get {return _isDone; }
            set {_isDone=value; }
        }

        /// <summary>
        /// Gets or sets body attachment.
        /// </summary>
        public System.Net.Mail.Attachment Attachment
        {
            get { return this._attachment; }
            // With a null value the previous _msAttachment is kept, and ImageFromAttachment
            // returns at once because Attachment is now null; _isDone still ends as true.
            set {
                _isDone = false;
                this._attachment = value;
                if (value!=null)
                {
                this.linkLabelName.Text = GetAttachmentFileName(value);
               _msAttachment = _attachment.ContentStream;
                }
               ImageFromAttachment(_msAttachment);
               _isDone = true;
            }
        }

        /// <summary>
        /// Gets attachment name.
        /// </summary>
        public static string GetAttachmentFileName(System.Net.Mail.Attachment value)
        {
            // Tries the attachment Name, then the Content-Disposition FileName, then its
            // "filename" and "name" parameters, each through C_Mime.GetEncodedFileName. A later
            // source is read only while the result is still null or empty. Exceptions in the
            // fallbacks are swallowed so the next source is tried, but one from the first call
            // propagates. The result can still be null or empty.
            string fileName = C_Mime.GetEncodedFileName(value.Name);
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = C_Mime.GetEncodedFileName(value.ContentDisposition.FileName);
                }
            }
            catch (Exception pd) { }
                try
                {
                    if (string.IsNullOrEmpty(fileName))
                    {
                        fileName = C_Mime.GetEncodedFileName(value.ContentDisposition.Parameters["filename"]);
                    }
                }
                catch (Exception pd) { }

            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = C_Mime.GetEncodedFileName(value.ContentDisposition.Parameters["name"]);
                }
            }
            catch (Exception pd) { }
            return fileName;
        }
        /// <summary>
        /// Parse Attachment from entity and sets all neede things
        /// </summary>


        private void ParseFromEntity(LumiSoft.Net.MIME.MIME_Entity entity)
        {
            // The label takes the disposition filename, else the content type name (taken as is,
            // not passed through GetEncodedFileName), else the Content-ID without angle brackets,
            // else "unknown". When a disposition exists with no filename and the content type is
            // null, the label keeps its old text.
            try
            {
                _isDone = false;
                if (entity != null)
                {
                    if (entity.ContentDisposition != null)
                    {
                        if (entity.ContentDisposition.Param_FileName != null)
                            this.linkLabelName.Text = C_Mime.GetEncodedFileName(entity.ContentDisposition.Param_FileName);
                        else if (entity.ContentType != null)
                            this.linkLabelName.Text = entity.ContentType.Param_Name;
                    }
                    else if (entity.ContentType != null && entity.ContentType.Param_Name != null)
                        this.linkLabelName.Text = C_Mime.GetEncodedFileName(entity.ContentType.Param_Name);
                    else if (entity.ContentID != null)
                        this.linkLabelName.Text = entity.ContentID.Trim(new char[] { '<', '>' });
                    else
                        this.linkLabelName.Text = "unknown";
                    // extra for MSN                    
                    linkLabelName.Text = RepairImageFileName(linkLabelName.Text);

                    // Mail sender as attachment, MS Exchange specific 
                    LumiSoft.Net.MIME.MIME_b_MessageDeliveryStatus deliveryStatus = entity.Body as LumiSoft.Net.MIME.MIME_b_MessageDeliveryStatus;
                    // A delivery status body has no single data block, so its recipient header
                    // blocks are serialized one after another into a plain text stream.
                    if (deliveryStatus != null)
                    {
                        // Loop recipient blocks and write those to stream
                        foreach (LumiSoft.Net.MIME.MIME_h_Collection recipientBlock in deliveryStatus.RecipientBlocks)
                        {
                            // One stream is made for the first recipient block and every block is
                            // written to it. With no blocks the stream keeps its earlier value.
                            if (_msAttachment == null)
                                _msAttachment = new System.IO.MemoryStream();
                            recipientBlock.ToStream(_msAttachment, null, null);
                        }

                        // Going through the Attachment setter replaces the label with
                        // "DeliveryStatus.txt" and runs the image check, which finds text/plain
                        // and shows nothing.
                        lock(this)
                        Attachment = new System.Net.Mail.Attachment(_msAttachment, "DeliveryStatus.txt", "text/plain");
                        deliveryStatus = null;                        
                    }
                    else
                    {
                        try {
                            // Only single-part bodies expose Data; for any other body the cast
                            // throws and the exception is kept in Exception. _attachmentContent
                            // then stays null, so the MemoryStream constructor below throws and
                            // control passes to the outer catch.
                            _attachmentContent = ((LumiSoft.Net.MIME.MIME_b_SinglepartBase)entity.Body).Data;
                        }
                        catch(Exception pd)
                        {
                            _exception = pd;
                        }
                        _msAttachment = new System.IO.MemoryStream(_attachmentContent);
                        System.Net.Mime.ContentType contentType = null;
                        try
                        {
                            // Name is set first, so the check below skips an entity parameter with
                            // the same key instead of overwriting it; media type and remaining
                            // parameters are copied from the entity header.
                            contentType = new System.Net.Mime.ContentType();
                            
                            contentType.Name= GetEntityFileName(entity);
                            
                            contentType.MediaType = entity.ContentType.TypeWithSubtype;
                            foreach (LumiSoft.Net.MIME.MIME_h_Parameter param in entity.ContentType.Parameters)
                            {
                                if (!string.IsNullOrEmpty(param.Name) && !contentType.Parameters.ContainsKey(param.Name))
                                {
                                    contentType.Parameters.Add(param.Name, param.Value);
                                }
                            }

                            // Assigned to the field, not the property, so the label set above is
                            // kept and the image is decoded explicitly further down.
                            this._attachment = new System.Net.Mail.Attachment(_msAttachment, contentType);
                        }
                        catch
                        {
                            // If building the content type fails, for example on a media type the
                            // framework rejects, the attachment is created with a name only; if
                            // that fails too, _attachment keeps its previous value.
                            try
                            {
                                this._attachment = new System.Net.Mail.Attachment(_msAttachment, GetEntityFileName(entity));
                            }
                            catch (Exception ww) { }
                        }
                        finally
                        {
                            contentType = null;
                        }

                        // A Content-ID such as "<img1@host>" becomes "img1@host" and the part is
                        // marked inline, which lets HTML bodies refer to it by cid.
                        if (!string.IsNullOrEmpty(entity.ContentID))
                        {
                            this._attachment.ContentId = entity.ContentID.Trim(new char[] { '<', '>' });
                            try
                            {
                                this._attachment.ContentDisposition.Inline = true;
                            }
                            catch { }
                        }
                        ImageFromAttachment(_msAttachment);
                        _attachmentContent = null;
                    }
                }
                GC.Collect();
            }
            catch (Exception gg)
            {
                // On any failure both the local stream and the attachment's content stream are
                // closed; _attachment itself is kept and _isDone is still set to true below.
                if (_msAttachment != null)
                {
                    _msAttachment.Close();
                    _msAttachment.Dispose();
                    _msAttachment = null;
                }

                try
                {
                    if (this._attachment.ContentStream != null)
                    {
                        this._attachment.ContentStream.Close();
                        this._attachment.ContentStream.Dispose();
                    }
                }
                catch { }
            }
            _isDone = true;
        }
        /// <summary>
        /// Strips a trailing "jpg" that has no dot before it: "photojpg" becomes "photo", while
        /// "photo.jpg" and null are returned unchanged.
        /// </summary>
        private static string RepairImageFileName (string repair)
        {
            if(repair!=null)
            if (repair.EndsWith("jpg", StringComparison.CurrentCultureIgnoreCase) &&
                !repair.EndsWith(".jpg", StringComparison.CurrentCultureIgnoreCase))
                repair = repair.Substring(0, repair.Length - 3);

            return repair;
        }

       

        /// <summary>
        /// The parameter hides the field of the same name. Decoding runs only when the attachment's
        /// media type contains "image" in any case, such as "image/png". It sets the _haveImage
        /// field rather than the property, so the preview, hidden by the designer, stays hidden
        /// until a caller sets HaveImage or Minimized. A decoding error is swallowed and leaves
        /// _haveImage unchanged.
        /// </summary>
        private void ImageFromAttachment(System.IO.Stream _msAttachment)
        {
            // Insert image
            if (this.Attachment != null)
                if (this.Attachment.ContentStream != null)
                {
                    string media = this.Attachment.ContentType.MediaType;
                    if (media != null)
                        if (media.ToLower().Contains("image"))
                        {
                            try
                            {
                                lock (this)
                                {

                                    try
                                    {
                                        // Rewound before decoding and again in finally, so a later
                                        // save or decode reads from the first byte.
                                        _msAttachment.Position = 0;
                                        _image = new System.Drawing.Bitmap(_msAttachment);
                                        this.pictureBoxImage.Image = _image;
                                        this._haveImage = true;
                                        SizeF Dimension = this.pictureBoxImage.Image.PhysicalDimension;
                                        // Zoom is used when either physical dimension exceeds the
                                        // 128x128 box: 300x100 gives Zoom, 64x64 gives
                                        // CenterImage. The single | evaluates both comparisons.
                                        if (Dimension.Width > this.pictureBoxImage.Width | this.pictureBoxImage.Image.PhysicalDimension.Height > this.pictureBoxImage.Height)
                                        {
                                            pictureBoxImage.SizeMode = PictureBoxSizeMode.Zoom;
                                        }
                                        else
                                        {
                                            pictureBoxImage.SizeMode = PictureBoxSizeMode.CenterImage;
                                        }
                                    }
                                    catch (Exception e) { }
                                    finally
                                    {
                                        try
                                        {
                                            _msAttachment.Position = 0;
                                        }
                                        catch { }
                                    }
                                }
                            }
                            catch { }
                        }
                }
        }

        private void pictureBoxImage_SizeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The attachment name becomes the tooltip of the label, the picture and the background
        /// panel, so hovering anywhere shows the full name the narrow label may cut off.
        /// </summary>
        private void linkLabelName_TextChanged(object sender, EventArgs e)
        {
            this.toolTip.SetToolTip(this.linkLabelName, this.linkLabelName.Text);
            this.toolTip.SetToolTip(this.pictureBoxImage, this.linkLabelName.Text);
            this.toolTip.SetToolTip(this.panelMain, this.linkLabelName.Text);
        }

        private void pictureBoxImage_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {

        }

        private void linkLabelName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DoAttachmentClick();
        }
        #region method SaveAttachment


        /// <summary>
        /// Saves the current attachment under its own name inside folder.
        /// </summary>
        public DialogResult SaveAttachment(string folder)
        {
            return SaveAttachment(this.Attachment, folder);
        }

        public DialogResult SaveAttachment(System.Net.Mail.Attachment attachment, string folder)
        {
            // Without an attachment nothing is saved, as in SaveAttachmentAs.
            if (attachment == null)
                return DialogResult.None;

            // The folder and file name are joined with a backslash: folder "out" and name
            // "docs/a.pdf" give "out\a.pdf".
            string filePath = folder + @"\" + GetFileNamePart(GetAttachmentFileName(attachment));
            return SaveAttachmentAs(attachment, filePath, true);
        }

        /// <summary>
        /// Keeps the text after the last '\\', '/' or ':', so "dir/x.pdf" gives "x.pdf" and "C:x"
        /// gives "x"; null or empty names come back unchanged.
        /// </summary>
        private static string GetFileNamePart(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            int index = name.LastIndexOfAny(new char[] { '\\', '/', ':' });
            return index >= 0 ? name.Substring(index + 1) : name;
        }
        #endregion



        public DialogResult SaveAttachmentAs(string filePath)
        {
            return SaveAttachmentAs(this.Attachment, filePath, true); 
        }

        /// <summary>
        /// Returns None when no prompt was needed, otherwise the user's choice in the overwrite
        /// prompt. The file is written only on None or Yes; No and Cancel write nothing. The whole
        /// stream is read after rewinding, with its length cast to int.
        /// </summary>
        public DialogResult SaveAttachmentAs(System.Net.Mail.Attachment attachment, string filePath, bool checkFileExists)
        {
            DialogResult res = DialogResult.None;
            try
            {
                if (attachment != null)
                {
                    if (attachment.ContentStream != null)
                    {
                        if (checkFileExists)
                        {
                            if (System.IO.File.Exists(filePath))
                            {
                                res = MessageBox.Show(string.Format(C_Localization.GetResouceString("FileExists"),filePath),
                                    C_Localization.GetResouceString("FileExistsTitle"), MessageBoxButtons.YesNoCancel);
                            }
                        }
                        // The single | evaluates both comparisons; either result allows the write.
                        if (res == DialogResult.None | res == DialogResult.Yes)
                        {
                            if (attachment.ContentStream != null)
                            {
                                attachment.ContentStream.Position = 0;
                                Byte[] bytes = new Byte[attachment.ContentStream.Length];
                                attachment.ContentStream.Read(bytes, 0, (int)attachment.ContentStream.Length);
                            // If the write fails, the bytes go to a random numeric name with the
                            // same extension in the same folder, for example "out\report.pdf"
                            // becomes "out\1804289383.pdf". The returned result does not show that
                            // the name changed.
                            try
                            {
                          System.IO.File.WriteAllBytes(filePath, bytes);
                            }
                            catch {
                                string ext = null;
                                    try { 
 ext=Path.GetExtension(filePath);
                                }
                                catch
                                { }
                                Random rnd = new Random();
                                filePath = Path.GetDirectoryName(filePath)+@"\"+ rnd.Next().ToString()+ext;
                                System.IO.File.WriteAllBytes(filePath, bytes);
                                }
                            }
                            else
                                MessageBox.Show(Properties.Resources.NoAttachment);

                        }
                    }
                }
            }
            catch (Exception ee)
            {

                // Any error, including a failed retry, is shown to the user and res is returned as
                // it was before the error.
                MessageBox.Show(ee.Message);
            }
            return res;
        }


        /// <summary>
        /// Gets attachment file name from mime entity Content-Disposition filename or 
        /// Content-Type name.
        /// </summary>
        /// <param name="entity">Mime entity what to get file name from.</param>
        /// <returns>Returns attachment file name.</returns>
        private string GetEntityFileName(LumiSoft.Net.MIME.MIME_Entity entity)
        {
            // Uses the same order as the label in ParseFromEntity but without GetEncodedFileName,
            // and gives an empty string when no source exists. It reads ContentType without a null
            // check whenever the disposition has no filename.
            string retVal = "";
            if (entity.ContentDisposition != null && entity.ContentDisposition.Param_FileName != null)
            {
                retVal += entity.ContentDisposition.Param_FileName;
            }
            else if (entity.ContentType.Param_Name != null)
            {
                retVal += entity.ContentType.Param_Name;
            }
            else if (entity.ContentID != null)
            {
                retVal += entity.ContentID.Trim(new char[] { '<', '>' });
            }

            return RepairImageFileName(retVal);
        }

        private void pictureBoxImage_Click(object sender, EventArgs e)
        {
            DoAttachmentClick();
        }

        /// <summary>
        /// this method fires when any of attachment visual parts(filename or image) is clicked
        /// </summary>
        private void DoAttachmentClick()
        {
            // The event is raised only when at least one handler is attached.
            if (OnAttachmentClick != null)
            {
                OnAttachmentClick(new TEventHandlerArgs(this));
            }
        }
        /// <summary>
        /// Disposes all resources and disposables.
        /// </summary>
        public new void Dispose()
        {
            this.DisposeAll(true);
         }
        /// <summary>
        /// Disposes pictureBoxImage and attachment contents.
        /// </summary>
        /// <param name="all">Disposes all or just pictureBoxImage</param>
        public void DisposeAll(bool all)
        {
            if (this._attachment != null)
            {
                if (all) _attachment.Dispose();
                this._attachment = null;
            }
            if (this._image != null)
            {
                this._image.Dispose();
                this._image = null;

            }
            if (this.pictureBoxImage.Image != null)
            {
                this.pictureBoxImage.Image.Dispose();
                this.pictureBoxImage.Image = null;
            }

            if (this.streamImage != null)
            {
                this.streamImage.Close();
                this.streamImage.Dispose();
                this.streamImage = null;
            }

            if (this._msAttachment != null)
            {
                if (all)
                {
                    this._attachmentContent = null;
                    this._msAttachment.Dispose();
                    
                }
                    this._msAttachment = null;
            }

            base.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Walks the control tree depth-first, disposing each child's own children before the child
        /// and then removing the child from its parent collection.
        /// </summary>
        private void DisposeControls(Control.ControlCollection Controls)
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                Control ctrl = Controls[i];
                if (ctrl.HasChildren)
                    DisposeControls(ctrl.Controls);
                ctrl.Controls.Clear();
                ctrl.Dispose();
                Controls.Remove(ctrl);
                ctrl = null;
            }
        }

        #region IDisposable

        /// <summary>
        /// Disposes the designer component container, which owns the tooltip, before the base
        /// control releases its handle and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion




        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.checkBoxAttachment = new System.Windows.Forms.CheckBox();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.linkLabelName = new System.Windows.Forms.LinkLabel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.panelTitle.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxImage.Image = global::EasyEmailClassLibrary.Properties.Resources.buddy;
            this.pictureBoxImage.Location = new System.Drawing.Point(1, 2);
            this.pictureBoxImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxImage.MaximumSize = new System.Drawing.Size(128, 128);
            this.pictureBoxImage.MinimumSize = new System.Drawing.Size(128, 128);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(128, 128);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxImage.TabIndex = 0;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Visible = false;
            this.pictureBoxImage.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.pictureBoxImage_LoadCompleted);
            this.pictureBoxImage.SizeChanged += new System.EventHandler(this.pictureBoxImage_SizeChanged);
            this.pictureBoxImage.Click += new System.EventHandler(this.pictureBoxImage_Click);
            // 
            // checkBoxAttachment
            // 
            this.checkBoxAttachment.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxAttachment.Location = new System.Drawing.Point(0, 0);
            this.checkBoxAttachment.Margin = new System.Windows.Forms.Padding(0);
            this.checkBoxAttachment.MaximumSize = new System.Drawing.Size(128, 0);
            this.checkBoxAttachment.MinimumSize = new System.Drawing.Size(0, 26);
            this.checkBoxAttachment.Name = "checkBoxAttachment";
            this.checkBoxAttachment.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.checkBoxAttachment.Size = new System.Drawing.Size(17, 26);
            this.checkBoxAttachment.TabIndex = 3;
            this.checkBoxAttachment.UseVisualStyleBackColor = true;
            // 
            // panelTitle
            // 
            this.panelTitle.AutoSize = true;
            this.panelTitle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
           
            this.panelTitle.Controls.Add(this.linkLabelName);
            this.panelTitle.Controls.Add(this.panelLeft);
            
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(1, 130);
            this.panelTitle.MinimumSize = new System.Drawing.Size(0, 16);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(128, 26);
            this.panelTitle.TabIndex = 4;
            // 
            // linkLabelName
            // 
            this.linkLabelName.AutoSize = true;
            this.linkLabelName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabelName.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelName.LinkColor = System.Drawing.SystemColors.WindowFrame;
            this.linkLabelName.Location = new System.Drawing.Point(17, 0);
            this.linkLabelName.MaximumSize = new System.Drawing.Size(110, 0);
            this.linkLabelName.MinimumSize = new System.Drawing.Size(0, 26);
            this.linkLabelName.Name = "linkLabelName";
            this.linkLabelName.Size = new System.Drawing.Size(108, 26);
            this.linkLabelName.TabIndex = 4;
            this.linkLabelName.TabStop = true;
            this.linkLabelName.Text = "linkLabel1 dskl ds kld sk dsj dsa";
            this.linkLabelName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelName_LinkClicked);
            this.linkLabelName.TextChanged += new System.EventHandler(this.linkLabelName_TextChanged);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.checkBoxAttachment);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(17, 26);
            this.panelLeft.TabIndex = 5;
            // 
            // panelMain
            // 
            this.panelMain.AutoSize = true;
            this.panelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(227)))), ((int)(((byte)(251)))));
            this.panelMain.Controls.Add(this.panelTitle);
            this.panelMain.Controls.Add(this.pictureBoxImage);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(1, 1);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.MinimumSize = new System.Drawing.Size(0, 26);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(1, 2, 1, 1);
            this.panelMain.Size = new System.Drawing.Size(130, 160);
            this.panelMain.TabIndex = 5;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "All files (*.*)|*.*";
            // 
            // Attachment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panelMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(132, 26);
            this.Name = "C_Attachment";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(132, 162);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.panelLeft.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// These controls are public fields, so code outside this class can change the preview,
        /// checkbox and label directly.
        /// </summary>
        public PictureBox pictureBoxImage;
        public CheckBox checkBoxAttachment;
        private Panel panelMain;
        private ToolTip toolTip;
        private SaveFileDialog saveFileDialog;
        private Panel panelTitle;
        private Panel panelLeft;
        public LinkLabel linkLabelName;

        #endregion
    }
}
