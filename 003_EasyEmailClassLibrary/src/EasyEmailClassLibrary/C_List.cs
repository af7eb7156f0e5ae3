/*
 * Presents a borderless TreeView that fills the whole control, with lines, root lines and
 * plus/minus glyphs hidden, so it reads as a flat list of rows that each show an icon from a
 * shared ImageList. The row height and the icon size are kept in step so icons fit their rows.
 * Callers read and replace nodes through Nodes, get or set the selection through SelectedNode, and
 * receive the inner tree's AfterSelect notifications through OnAfterSelect.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EasyEmailClassLibrary.Properties;


namespace EasyEmailClassLibrary
{
    /// <summary>
    /// Viacúčelový listbox
    /// </summary>
    public class C_List : UserControl
    {
        /// <summary>
        /// Delegát udalosti označenia položky
        /// </summary>
        /// <param name="sender">Objekt v ktorom nastala udalosť</param>
        /// <param name="e">Argumenty udalosti</param>
        public delegate void AfterSelect(Object sender, TreeViewEventArgs e);

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView treeView;
        public System.Windows.Forms.ImageList imageList;

        /// <summary>
        /// Inicializácia komponentov
        /// </summary>
        public C_List()
        {
            InitializeComponent();
            // Icons first take the full row height (32x32 after InitializeComponent sets
            // ItemHeight to 32), whereas the ItemHeight setter leaves a two-pixel margin.
            imageList.ImageSize = new System.Drawing.Size(treeView.ItemHeight, treeView.ItemHeight);
        }

        /// <summary>
        /// Nastavovanie veľkosti jednotlivých položiek.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(32)]
        public Int32 ItemHeight
        {
            get
            {
                return treeView.ItemHeight;
            }
            set
            {
                treeView.ItemHeight = value;
                // Setting 40, for example, gives 40-pixel rows with 38x38 icons.
                imageList.ImageSize = new System.Drawing.Size(value - 2, value - 2);
            }
        }

        /// <summary>
        /// Získanie uzlov stromovej štruktúry
        /// </summary>
        [Browsable(true)]
        public TreeNodeCollection Nodes
        {
            get
            {
                return treeView.Nodes;
            }
            set
            {
                // The current nodes are removed first, then each node of the given collection is
                // added in its enumeration order.
                treeView.Nodes.Clear();
                foreach (TreeNode uzol in value)
                {
                    treeView.Nodes.Add(uzol);
                }
            }
        }

        /// <summary>
        /// Získanie obrázkov používaného stromom
        /// </summary>
        [Browsable(true)]
        public ImageList Imagelist
        {
            get
            {
                return this.imageList;
            }
        }

        /// <summary>
        /// Delegovanie fcionality označenia položky
        /// </summary>
        public event AfterSelect OnAfterSelect;

        /// <summary>
        /// Zavolanie udalosti o označení položky
        /// </summary>
        /// <param name="sender">Objekt v ktorom nastala udalosť</param>
        /// <param name="e">Argumenty udalosti</param>
        void treeView_AfterSelect(Object sender, TreeViewEventArgs e)
        {
            // The null check lets selection happen with no subscriber; sender is passed on
            // unchanged, so handlers receive the inner TreeView rather than this control.
            if (OnAfterSelect != null)
            {
                OnAfterSelect(sender, e);
            }
        }

        /// <summary>
        /// Označená položka stromu
        /// </summary>
        public TreeNode SelectedNode
        {
            get
            {
                return treeView.SelectedNode;
            }
            set
            {
                treeView.SelectedNode = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Peter Novák");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Node2");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_List));
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.ItemHeight = 32;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            treeNode1.ImageIndex = 4;
            treeNode1.Name = "Node0";
            treeNode1.Text = "Peter Novák";
            treeNode2.ImageIndex = 2;
            treeNode2.Name = "Node1";
            treeNode2.Text = "Node1";
            treeNode3.ImageIndex = 3;
            treeNode3.Name = "Node2";
            treeNode3.Text = "Node2";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.treeView.SelectedImageIndex = 0;
            this.treeView.ShowLines = false;
            this.treeView.ShowPlusMinus = false;
            this.treeView.ShowRootLines = false;
            this.treeView.Size = new System.Drawing.Size(150, 239);
            this.treeView.TabIndex = 0;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "1236132087xeHtlT.jpg");
            this.imageList.Images.SetKeyName(1, "1241442271gHXWi9.jpg (400×392) - Google Chrome 8. 6. 2011 204341-2.jpg");
            this.imageList.Images.SetKeyName(2, "1241442271gHXWi9.jpg (400×392) - Google Chrome 8. 6. 2011 204341-4.jpg");
            this.imageList.Images.SetKeyName(3, "1241442271gHXWi9.jpg (400×392) - Google Chrome 8. 6. 2011 204341-7.jpg");
            this.imageList.Images.SetKeyName(4, "1241442271gHXWi9.jpg (400×392) - Google Chrome 8. 6. 2011 204341-1.jpg");
            // 
            // C_List
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Name = "C_List";
            this.Size = new System.Drawing.Size(150, 239);
            this.ResumeLayout(false);
        }
    }
}
