using System.Windows.Forms;
using System.Collections.Specialized;
using System.ComponentModel;

namespace EasyEmailClient
{
    /*************************************************/
    /// <summary>
    /// Tab control. This file is different from standard TabControl 
    /// because it enables to show/hide tab pages and change the order 
    /// of tab pages.
    /// </summary>
    /*************************************************/
    public class C_TabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// Advances on every control add, re-shown pages included, so each new page gets an index
        /// after all earlier adds.
        /// </summary>
        private int orderIndex = 0;
        private bool _showTabCaptions;
        private bool _enableTabCaptions;
        private bool _enableStep;
        /// <summary>
        /// Keyed by the page control and kept after a page is hidden, so ShowTabPage can restore
        /// it. The integer indexer of OrderedDictionary is positional in insertion order, not by
        /// key.
        /// </summary>
        private System.Collections.Specialized.OrderedDictionary _pageControls = new OrderedDictionary();
        private System.ComponentModel.IContainer components;

        /*************************************************/
        /// <summary>
        /// Constructor of class.
        /// </summary>
        /*************************************************/
        public C_TabControl()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }

        /*************************************************/
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /*************************************************/
        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != components))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /*************************************************/
        /// <summary>
        /// An override of the WndProc method. It checks the incoming message for 
        /// the TCM_ADJUSTRECT message which is sent to a tab control before it displays itself. 
        /// The reason we want to intercept this, is so we can hide the 
        /// tab captions.
        /// </summary>
        /*************************************************/
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (!this._showTabCaptions)
            {
                // Answering TCM_ADJUSTRECT with 1 before the base sees it hides the tab headers;
                // the designer still gets the normal layout.
                if (m.Msg == (int)CS_Win32.TCM_ADJUSTRECT && !this.DesignMode)
                {
                    m.Result = (System.IntPtr)1;
                    return;
                }

                base.WndProc(ref m);
            }
            else
                base.WndProc(ref m);

        }
        
        /*********************************************/
        /// <summary>Specifies whether to show control's tab captions.</summary>
        /*********************************************/
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowTabCaptions
        {
            get
            {
                return this._showTabCaptions;
            }
            set
            {
                this._showTabCaptions = value;
            }
        }

        /*********************************************/
        /// <summary>Specifies whether to enabled tab captions.</summary>
        /*********************************************/
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(false)]
        public bool EnableTabCaptions
        {
            get
            {
                return this._enableTabCaptions;
            }
            set
            {
                this._enableTabCaptions = value;
            }
        }

        /************************************************/
        /// <summary>
        /// Gets or sets value which indicates tab control page ordering index.
        /// </summary>
        /************************************************/
        [System.ComponentModel.Browsable(true)]
        public int OrderIndexOfSelectedPage
        {
            get
            {
                if ((this.SelectedIndex >= 0) && (this._pageControls.Count > this.SelectedIndex))
                {
                    // This looks up the entry at the selected position in insertion order, which
                    // matches the visible position only while no earlier page is hidden.
                    return ((C_TabPage)this._pageControls[this.SelectedIndex]).OrderIndex;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                if ((this.SelectedIndex >= 0) && (this._pageControls.Count > this.SelectedIndex))
                {
                    ((C_TabPage)this._pageControls[this.SelectedIndex]).OrderIndex = value;
                }
            }
        }

        /*************************************************/
        /// <summary>
        /// Hides specified TabPage.
        /// </summary>
        /// <param name="tabPage">Tab control page.</param>
        /*************************************************/
        public void HideTabPage(System.Windows.Forms.TabPage tabPage)
        {
            if (this.TabPages.Contains(tabPage))
            {
                // Removing the page raises OnControlRemoved, which marks its entry hidden but
                // keeps it registered.
                this.TabPages.Remove(tabPage);
            }
        }

        /*************************************************/
        /// <summary>
        /// Shows specified TabPage.
        /// </summary>
        /// <param name="tabPage">Tab control page.</param>
        /*************************************************/
        public void ShowTabPage(TabPage tabPage)
        {
            if (this._pageControls.Contains(tabPage))
            {
                // Only pages added before can be shown. The index is clamped to the current count;
                // OrderIndex 5 with 3 visible pages inserts at 3, the end.
                TabPages.Insert(System.Math.Min(((C_TabPage)this._pageControls[tabPage]).OrderIndex, TabPages.Count), tabPage);
            }
        }

        /*************************************************/
        // Control area
        /*************************************************/

        /*************************************************/
        /// <summary>Overrides OnControlAdded method.</summary>
        /*************************************************/
        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);

            if (!this._pageControls.Contains(e.Control))
            {
                // A control that is not a TabPage is stored with a null TabPage.
                this._pageControls.Add(e.Control, new C_TabPage(this.orderIndex, e.Control as TabPage));
            }
            else
            {
                ((C_TabPage)this._pageControls[e.Control]).Visible = true;
            }

            // Runs for re-shown pages too, leaving a gap in the indices given to later pages.
            this.orderIndex++;
        }

        /*************************************************/
        /// <summary>Overrides OnControlRemoved method.</summary>
        /*************************************************/
        protected override void OnControlRemoved(System.Windows.Forms.ControlEventArgs e)
        {
            ((C_TabPage)this._pageControls[e.Control]).Visible = false;

            // Every removed control must have been registered by OnControlAdded; otherwise the
            // cast above gets null and the property access throws.
            base.OnControlRemoved(e);
        }

        /*************************************************/
        /// <summary>
        /// Overrides OnTabIndexChanged method.
        /// </summary>
        /*************************************************/
        protected override void OnTabIndexChanged(System.EventArgs e)
        {
            base.OnTabIndexChanged(e);
        }

        /*************************************************/
        /// <summary>
        /// Overrides OnSelecting method.
        /// </summary>
        /*************************************************/
        protected override void OnSelecting(System.Windows.Forms.TabControlCancelEventArgs e)
        {
            // Disable user to change the page by clicking on Tabcontrol header
            if (!this._enableStep && (!this._enableTabCaptions))
            {
                // Clicks on the headers are refused unless caption use is enabled or a Back or
                // Next step is in progress.
                e.Cancel = true;
            }
            // Reset after each selection so that one Back or Next call lets exactly one page
            // change through.
            this._enableStep = false;

            base.OnSelecting(e);
        }

        /// <summary>Back to previous tab.</summary>
        /// <returns>Returns true if successfull, otherwise false.</returns>
        public bool Back()
        {
            if (this.SelectedIndex > 0)
            {
                // Set before SelectedIndex changes because that change raises OnSelecting, which
                // would otherwise cancel it.
                this._enableStep = true;
                this.SelectedIndex--;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>Go to next tab.</summary>
        /// <returns>Returns true if successfull, otherwise false.</returns>
        public bool Next()
        {
            // With no pages SelectedIndex is -1 and TabCount - 1 is -1, so this returns false.
            if (this.SelectedIndex < (this.TabCount - 1))
            {
                this._enableStep = true;
                this.SelectedIndex++;

                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /*************************************************/

    /// <summary>
    /// Tab page
    /// </summary>
    public class C_TabPage
    {
        private int _orderIndex;
        private System.Windows.Forms.TabPage _tabPage;
        private bool _visible = true;
        
        /// <summary>
        /// orderIndex is the position this page was added at; tabPage may be null.
        /// </summary>
        public C_TabPage(int orderIndex, System.Windows.Forms.TabPage tabPage)
        {
            this._orderIndex = orderIndex;
            this._tabPage = tabPage;
        }

        /// <summary>
        /// Specifies whether to show control.
        /// </summary>
        public bool Visible
        {
            get { return this._visible; }
            set { this._visible = value; }
        }

        /// <summary>
        /// Gets or sets ordering index for tab pages. Only TabPages which 
        /// Visible indicator is true get in account.
        /// </summary>
        public int OrderIndex
        {
            get { return this._orderIndex; }
            set { this._orderIndex = value; }
        }

        /// <summary>
        /// Gets tab page.
        /// </summary>
        public System.Windows.Forms.TabPage TabPage
        {
            get { return this._tabPage; }
            set { this._tabPage = value; }
        }
    }
}
