using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HtmlEditorClassLibrary.Properties;
using System.Drawing;
using System.ComponentModel;

namespace HtmlEditorClassLibrary
{
    partial class C_HtmlEditor
    {
        #region Exception Classes

        public class HtmlEditorException : ApplicationException
        {
            private string _operationName = string.Empty;

            public string Operation
            {
                get { return _operationName; }
                set { _operationName = value; }
            }

            public HtmlEditorException() : base()
            {
            }

            public HtmlEditorException(string message) : base(message)
            {
            }

            public HtmlEditorException(string message, Exception inner) : base(message, inner)
            {
            }

            public HtmlEditorException(string message, string operation) : base(message)
            {
                _operationName = operation;
            }

            public HtmlEditorException(string message, string operation, Exception inner) : base(message, inner)
            {
                _operationName = operation;
            }
        }

        public enum ImageAlignOption
        {
            AbsBottom,
            AbsMiddle,
            Baseline,
            Bottom,
            Left,
            Middle,
            Right,
            TextTop,
            Top
        }

        #endregion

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_HtmlEditor));
            this.webBrowserEditor = new System.Windows.Forms.WebBrowser();
            this.contextMenuStripMessage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.editHtmlSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorStandard = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.panelWebBrowser = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxFont = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripComboBoxFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButtonBold = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonItalic = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnderline = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFontColor = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBackColor = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOrderedList = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnorderedList = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLink = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnlink = new System.Windows.Forms.ToolStripButton();
            this.toolstripInsertImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.colorDialogBack = new System.Windows.Forms.ColorDialog();
            this.timerOriginalText = new System.Windows.Forms.Timer(this.components);
            this.openFileDialogImage = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStripMessage.SuspendLayout();
            this.panelWebBrowser.SuspendLayout();
            this.toolStripButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowserEditor
            // 
            this.webBrowserEditor.AllowNavigation = false;
            this.webBrowserEditor.ContextMenuStrip = this.contextMenuStripMessage;
            this.webBrowserEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserEditor.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserEditor.Location = new System.Drawing.Point(0, 0);
            this.webBrowserEditor.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserEditor.Name = "webBrowserEditor";
            this.webBrowserEditor.ScriptErrorsSuppressed = true;
            this.webBrowserEditor.Size = new System.Drawing.Size(527, 241);
            this.webBrowserEditor.TabIndex = 1;
            this.webBrowserEditor.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserEditor_DocumentCompleted);
            this.webBrowserEditor.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowserEditor_Navigated);
            this.webBrowserEditor.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserEditor_Navigating);
            this.webBrowserEditor.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowserEditor_NewWindow);
            this.webBrowserEditor.ProgressChanged += new System.Windows.Forms.WebBrowserProgressChangedEventHandler(this.webBrowserEditor_ProgressChanged);
            this.webBrowserEditor.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowserEditor_PreviewKeyDown);
            this.webBrowserEditor.Validated += new System.EventHandler(this.webBrowserEditor_Validated);
            // 
            // contextMenuStripMessage
            // 
            this.contextMenuStripMessage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertImageToolStripMenuItem,
            this.toolStripMenuItemPrint,
            this.editHtmlSourceToolStripMenuItem,
            this.toolStripSeparator6,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItemPaste,
            this.toolStripSeparator7,
            this.toolStripMenuItem4,
            this.toolStripSeparatorStandard,
            this.toolStripMenuItemStandard});
            this.contextMenuStripMessage.Name = "contextMenuStripMessage";
            this.contextMenuStripMessage.Size = new System.Drawing.Size(179, 220);
            // 
            // insertImageToolStripMenuItem
            // 
            this.insertImageToolStripMenuItem.Name = "insertImageToolStripMenuItem";
            this.insertImageToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.insertImageToolStripMenuItem.Text = "Insert image";
            this.insertImageToolStripMenuItem.Click += new System.EventHandler(this.insertImageToolStripMenuItem_Click);
            // 
            // toolStripMenuItemPrint
            // 
            this.toolStripMenuItemPrint.Name = "toolStripMenuItemPrint";
            this.toolStripMenuItemPrint.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItemPrint.Text = "Print";
            this.toolStripMenuItemPrint.Click += new System.EventHandler(this.toolStripMenuItemPrint_Click);
            // 
            // editHtmlSourceToolStripMenuItem
            // 
            this.editHtmlSourceToolStripMenuItem.Name = "editHtmlSourceToolStripMenuItem";
            this.editHtmlSourceToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.editHtmlSourceToolStripMenuItem.Text = "Edit html source";
            this.editHtmlSourceToolStripMenuItem.Click += new System.EventHandler(this.editHtmlSourceToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(175, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.toolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItem1.Text = "Cu&t";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
            this.toolStripMenuItem2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.toolStripMenuItem2.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItem2.Text = "&Copy";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItemPaste.Image")));
            this.toolStripMenuItemPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.toolStripMenuItemPaste.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItemPaste.Text = "&Paste";
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(175, 6);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItem4.Text = "Select &All";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripSeparatorStandard
            // 
            this.toolStripSeparatorStandard.Name = "toolStripSeparatorStandard";
            this.toolStripSeparatorStandard.Size = new System.Drawing.Size(175, 6);
            // 
            // toolStripMenuItemStandard
            // 
            this.toolStripMenuItemStandard.CheckOnClick = true;
            this.toolStripMenuItemStandard.Name = "toolStripMenuItemStandard";
            this.toolStripMenuItemStandard.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItemStandard.Text = "Standard edit mode";
            this.toolStripMenuItemStandard.ToolTipText = "If checked, then on press ENTER key generate <p>&nbsp;</p>. If not checked then g" +
                "enerate <br> tag.";
            this.toolStripMenuItemStandard.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // flowLayoutPanelButtons
            // 
            this.flowLayoutPanelButtons.AutoSize = true;
            this.flowLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelButtons.Location = new System.Drawing.Point(0, 48);
            this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
            this.flowLayoutPanelButtons.Size = new System.Drawing.Size(531, 0);
            this.flowLayoutPanelButtons.TabIndex = 1;
            // 
            // panelWebBrowser
            // 
            this.panelWebBrowser.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelWebBrowser.Controls.Add(this.webBrowserEditor);
            this.panelWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWebBrowser.Location = new System.Drawing.Point(0, 48);
            this.panelWebBrowser.Name = "panelWebBrowser";
            this.panelWebBrowser.Size = new System.Drawing.Size(531, 245);
            this.panelWebBrowser.TabIndex = 0;
            // 
            // toolStripButtons
            // 
            this.toolStripButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripComboBoxFont,
            this.toolStripComboBoxFontSize,
            this.toolStripButtonBold,
            this.toolStripButtonItalic,
            this.toolStripButtonUnderline,
            this.toolStripButtonFontColor,
            this.toolStripButtonBackColor,
            this.toolStripButtonJustifyLeft,
            this.toolStripButtonJustifyCenter,
            this.toolStripButtonJustifyRight,
            this.toolStripButtonOrderedList,
            this.toolStripButtonUnorderedList,
            this.toolStripButtonLink,
            this.toolStripButtonUnlink,
            this.toolstripInsertImage,
            this.toolStripButtonPrint});
            this.toolStripButtons.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripButtons.Location = new System.Drawing.Point(0, 0);
            this.toolStripButtons.Name = "toolStripButtons";
            this.toolStripButtons.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.toolStripButtons.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripButtons.Size = new System.Drawing.Size(531, 48);
            this.toolStripButtons.TabIndex = 3;
            this.toolStripButtons.TabStop = true;
            this.toolStripButtons.Text = "toolStrip1";
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCut.Image")));
            this.toolStripButtonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonCut.Text = "toolStripButton1";
            this.toolStripButtonCut.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCopy.Image")));
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonCopy.Text = "toolStripButton2";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPaste.Image")));
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonPaste.Text = "toolStripButton3";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripComboBoxFont
            // 
            this.toolStripComboBoxFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxFont.DropDownWidth = 240;
            this.toolStripComboBoxFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolStripComboBoxFont.Name = "toolStripComboBoxFont";
            this.toolStripComboBoxFont.Size = new System.Drawing.Size(100, 23);
            this.toolStripComboBoxFont.Sorted = true;
            this.toolStripComboBoxFont.ToolTipText = "Font";
            this.toolStripComboBoxFont.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFonts_SelectedIndexChanged);
            this.toolStripComboBoxFont.Click += new System.EventHandler(this.toolStripComboBoxFonts_Click);
            // 
            // toolStripComboBoxFontSize
            // 
            this.toolStripComboBoxFontSize.AutoSize = false;
            this.toolStripComboBoxFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxFontSize.DropDownWidth = 40;
            this.toolStripComboBoxFontSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolStripComboBoxFontSize.Name = "toolStripComboBoxFontSize";
            this.toolStripComboBoxFontSize.Size = new System.Drawing.Size(40, 23);
            this.toolStripComboBoxFontSize.Sorted = true;
            this.toolStripComboBoxFontSize.ToolTipText = "Font size";
            this.toolStripComboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFontSize_SelectedIndexChanged);
            // 
            // toolStripButtonBold
            // 
            this.toolStripButtonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBold.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBold.Image")));
            this.toolStripButtonBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBold.Name = "toolStripButtonBold";
            this.toolStripButtonBold.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonBold.Text = "Bold";
            this.toolStripButtonBold.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButtonItalic
            // 
            this.toolStripButtonItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonItalic.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonItalic.Image")));
            this.toolStripButtonItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonItalic.Name = "toolStripButtonItalic";
            this.toolStripButtonItalic.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonItalic.Text = "Italic";
            this.toolStripButtonItalic.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButtonUnderline
            // 
            this.toolStripButtonUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnderline.Image = HtmlEditorClassLibrary.Properties.Resources.Underline;
            this.toolStripButtonUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnderline.Name = "toolStripButtonUnderline";
            this.toolStripButtonUnderline.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonUnderline.Text = "Underline";
            this.toolStripButtonUnderline.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.toolStripButtonUnderline.ToolTipText = "Underline";
            this.toolStripButtonUnderline.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripButtonFontColor
            // 
            this.toolStripButtonFontColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFontColor.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFontColor.Image")));
            this.toolStripButtonFontColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFontColor.Name = "toolStripButtonFontColor";
            this.toolStripButtonFontColor.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonFontColor.Text = "Font color";
            this.toolStripButtonFontColor.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStripButtonBackColor
            // 
            this.toolStripButtonBackColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBackColor.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBackColor.Image")));
            this.toolStripButtonBackColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBackColor.Name = "toolStripButtonBackColor";
            this.toolStripButtonBackColor.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonBackColor.Text = "Background color";
            this.toolStripButtonBackColor.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // toolStripButtonJustifyLeft
            // 
            this.toolStripButtonJustifyLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyLeft.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonJustifyLeft.Image")));
            this.toolStripButtonJustifyLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonJustifyLeft.Name = "toolStripButtonJustifyLeft";
            this.toolStripButtonJustifyLeft.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonJustifyLeft.Text = "Justify left";
            this.toolStripButtonJustifyLeft.ToolTipText = "Justify left";
            this.toolStripButtonJustifyLeft.Click += new System.EventHandler(this.toolStripButton7_Click_1);
            // 
            // toolStripButtonJustifyCenter
            // 
            this.toolStripButtonJustifyCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyCenter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonJustifyCenter.Image")));
            this.toolStripButtonJustifyCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonJustifyCenter.Name = "toolStripButtonJustifyCenter";
            this.toolStripButtonJustifyCenter.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonJustifyCenter.Text = "Justify center";
            this.toolStripButtonJustifyCenter.ToolTipText = "Justify center";
            this.toolStripButtonJustifyCenter.Click += new System.EventHandler(this.toolStripButton10_Click);
            // 
            // toolStripButtonJustifyRight
            // 
            this.toolStripButtonJustifyRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyRight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonJustifyRight.Image")));
            this.toolStripButtonJustifyRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonJustifyRight.Name = "toolStripButtonJustifyRight";
            this.toolStripButtonJustifyRight.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonJustifyRight.Text = "Justify right";
            this.toolStripButtonJustifyRight.ToolTipText = "Justify right";
            this.toolStripButtonJustifyRight.Click += new System.EventHandler(this.toolStripButton11_Click);
            // 
            // toolStripButtonOrderedList
            // 
            this.toolStripButtonOrderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOrderedList.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOrderedList.Image")));
            this.toolStripButtonOrderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOrderedList.Name = "toolStripButtonOrderedList";
            this.toolStripButtonOrderedList.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonOrderedList.Text = "Ordered list";
            this.toolStripButtonOrderedList.ToolTipText = "Ordered list";
            this.toolStripButtonOrderedList.Click += new System.EventHandler(this.toolStripButton12_Click);
            // 
            // toolStripButtonUnorderedList
            // 
            this.toolStripButtonUnorderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnorderedList.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUnorderedList.Image")));
            this.toolStripButtonUnorderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnorderedList.Name = "toolStripButtonUnorderedList";
            this.toolStripButtonUnorderedList.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonUnorderedList.Text = "Unordered list";
            this.toolStripButtonUnorderedList.ToolTipText = "Unordered list";
            this.toolStripButtonUnorderedList.Click += new System.EventHandler(this.toolStripButton13_Click);
            // 
            // toolStripButtonLink
            // 
            this.toolStripButtonLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonLink.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLink.Image")));
            this.toolStripButtonLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLink.Name = "toolStripButtonLink";
            this.toolStripButtonLink.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonLink.Text = "Link";
            this.toolStripButtonLink.ToolTipText = "Link";
            this.toolStripButtonLink.Click += new System.EventHandler(this.toolStripButton14_Click);
            // 
            // toolStripButtonUnlink
            // 
            this.toolStripButtonUnlink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnlink.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUnlink.Image")));
            this.toolStripButtonUnlink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUnlink.Name = "toolStripButtonUnlink";
            this.toolStripButtonUnlink.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonUnlink.Text = "Remove link";
            this.toolStripButtonUnlink.ToolTipText = "Remove link";
            this.toolStripButtonUnlink.Click += new System.EventHandler(this.toolStripButton15_Click);
            // 
            // toolstripInsertImage
            // 
            this.toolstripInsertImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolstripInsertImage.Image = HtmlEditorClassLibrary.Properties.Resources.ToolbarImage;
            this.toolstripInsertImage.ImageTransparentColor = System.Drawing.Color.Silver;
            this.toolstripInsertImage.Name = "toolstripInsertImage";
            this.toolstripInsertImage.Size = new System.Drawing.Size(23, 20);
            this.toolstripInsertImage.Tag = "InsertImage";
            this.toolstripInsertImage.Text = "Insert Image";
            this.toolstripInsertImage.Click += new System.EventHandler(this.toolstripInsertImage_Click);
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrint.Image")));
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(23, 20);
            this.toolStripButtonPrint.Text = "Print";
            this.toolStripButtonPrint.ToolTipText = "Print";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // timerOriginalText
            // 
            this.timerOriginalText.Tick += new System.EventHandler(this.timerOriginalText_Tick);
            // 
            // openFileDialogImage
            // 
            this.openFileDialogImage.Filter = "Image files|*.BMP;*.JPG;*.JPEG;*.JPE;*.JFIF;*.GIF;*.TIF;*.TIFF;*.PNG|All files|*.*" +
                "";
            // 
            // C_HtmlEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelWebBrowser);
            this.Controls.Add(this.flowLayoutPanelButtons);
            this.Controls.Add(this.toolStripButtons);
            this.Name = "C_HtmlEditor";
            this.Size = new System.Drawing.Size(531, 293);
            this.contextMenuStripMessage.ResumeLayout(false);
            this.panelWebBrowser.ResumeLayout(false);
            this.toolStripButtons.ResumeLayout(false);
            this.toolStripButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public WebBrowser webBrowserEditor;
        private ToolStripMenuItem editHtmlSourceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItemPaste;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem toolStripMenuItem4;
        public FlowLayoutPanel flowLayoutPanelButtons;
        public Panel panelWebBrowser;
        private ColorDialog colorDialog;
        private ColorDialog colorDialogBack;
        private ToolStripSeparator toolStripSeparatorStandard;
        private ToolStripMenuItem toolStripMenuItemStandard;
        public ToolStrip toolStripButtons;
        public ToolStripButton toolStripButtonCut;
        public ToolStripButton toolStripButtonCopy;
        public ToolStripButton toolStripButtonPaste;
        public ToolStripButton toolStripButtonBold;
        public ToolStripButton toolStripButtonItalic;
        public ToolStripButton toolStripButtonUnderline;
        public ToolStripButton toolStripButtonPrint;
        public ToolStripButton toolStripButtonFontColor;
        public ToolStripComboBox toolStripComboBoxFont;
        public ToolStripComboBox toolStripComboBoxFontSize;
        public ToolStripButton toolStripButtonBackColor;
        public ToolStripButton toolStripButtonJustifyLeft;
        public ToolStripButton toolStripButtonJustifyCenter;
        public ToolStripButton toolStripButtonJustifyRight;
        public ToolStripButton toolStripButtonOrderedList;
        public ToolStripButton toolStripButtonUnorderedList;
        public ToolStripButton toolStripButtonLink;
        public ToolStripButton toolStripButtonUnlink;
        private Timer timerOriginalText;
        private ToolStripMenuItem toolStripMenuItemPrint;
        public ToolTip toolTip;
        public ContextMenuStrip contextMenuStripMessage;
        private ToolStripButton toolstripInsertImage;
        private OpenFileDialog openFileDialogImage;
        private ToolStripMenuItem insertImageToolStripMenuItem;

    }
}
