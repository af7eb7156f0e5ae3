/*
 * Holds one editable filter condition: an AND/OR joiner, an optional NOT, a field, a condition and
 * a free-text value. The field and condition lists are SortedList caption/value pairs bound to
 * their combo boxes, which show the key and return the value. A row can start empty, be restored
 * from a stored DataRow, or be copied from another row. It is written out as one XML element
 * through XmlDataRow or as a SQL fragment through GetSql, and the Operator, Not, FieldName,
 * Condition and Value attributes it writes are the columns the DataRow constructor reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Web;

namespace EasyEmailClassLibrary
{
    public class C_FilterRow : System.Windows.Forms.UserControl
    {
        System.ComponentModel.IContainer components;

        System.Windows.Forms.Panel panelTop;
        private SortedList _fields = new SortedList();
        private SortedList _conditions = new SortedList();
        private System.Windows.Forms.ToolTip toolTipFilterRow;
        public System.Windows.Forms.ComboBox comboBoxCondition;

        public System.Windows.Forms.ComboBox comboBoxFields;
        public System.Windows.Forms.Button buttonAdd;
        public System.Windows.Forms.ComboBox comboBoxNot;
        public System.Windows.Forms.TextBox textBoxValue;
        public System.Windows.Forms.ComboBox comboBoxOperator;
        private System.Windows.Forms.ImageList imageListFilter;
        public System.Windows.Forms.Button buttonDelete;
        bool _useOperator = true;

        /// <summary>
        /// Init filter row
        /// </summary>
        /// <param name="fields">Caption/field name pairs</param>
        /// <param name="conditions">Caption/condition format pairs</param>
        /// <param name="row">Stored filter row, or null</param>
        public C_FilterRow(SortedList fields, SortedList conditions, DataRow row)
        {
            Init();

            // Clones are bound, not the caller's lists, so several rows built from the same lists
            // each own a separate list. An empty list leaves the box unbound, which for the
            // condition box keeps its four designer items.
            _fields = fields.Clone() as SortedList;
            _conditions = conditions.Clone() as SortedList;

            if (_fields.Count > 0)
            {
                comboBoxFields.DataSource = new System.Windows.Forms.BindingSource(_fields, null);
                comboBoxFields.DisplayMember = "Key";
                comboBoxFields.ValueMember = "Value";
            }
            else
            {
                comboBoxFields.DataSource = null;
            }

            if (_conditions.Count > 0)
            {
                comboBoxCondition.DataSource = new System.Windows.Forms.BindingSource(_conditions, null);
                comboBoxCondition.DisplayMember = "Key";
                comboBoxCondition.ValueMember = "Value";
            }
            else
            {
                comboBoxCondition.DataSource = null;
            }

            // The field and condition boxes are bound before this point, so their stored FieldName
            // and Condition values are looked up against the new items.
            if (row != null)
            {
                Global_Fun.FindByValue(comboBoxOperator, Global_Fun.GetFieldValueString(row, "Operator"));
                Global_Fun.FindByValue(comboBoxNot, Global_Fun.GetFieldValueString(row, "Not"));
                Global_Fun.FindByValue(comboBoxFields, Global_Fun.GetFieldValueString(row, "FieldName"));
                Global_Fun.FindByValue(comboBoxCondition, Global_Fun.GetFieldValueString(row, "Condition"));
                textBoxValue.Text = Global_Fun.GetFieldValueString(row, "Value");
            }
        }

        /// <summary>
        /// Copies another row by index. The cloned SortedLists keep the same sorted order, so index
        /// n names the same entry in both rows. Fields and Conditions are assigned first because
        /// their setters rebind the combo boxes and would override an index copied earlier.
        /// </summary>
        public C_FilterRow(C_FilterRow filterRow)
        {
            Init();

            this.Fields = filterRow.Fields.Clone() as SortedList;
            this.Conditions = filterRow.Conditions.Clone() as SortedList;

            
            comboBoxCondition.SelectedIndex = filterRow.comboBoxCondition.SelectedIndex;
            comboBoxFields.SelectedIndex = filterRow.comboBoxFields.SelectedIndex;
            comboBoxNot.SelectedIndex = filterRow.comboBoxNot.SelectedIndex;
            comboBoxOperator.SelectedIndex = filterRow.comboBoxOperator.SelectedIndex;
            // A source row with no operator selected (index -1) falls back to AND, the first
            // designer item.
            if (comboBoxOperator.SelectedIndex < 0)
            {
                comboBoxOperator.SelectedIndex = 0;
            }
     
            textBoxValue.Text = filterRow.textBoxValue.Text;
        }

        public C_FilterRow()
        {
            Init();
        }

        /// <summary>
        /// Every constructor calls this. It builds the controls and selects index 0 in the
        /// condition, NOT and operator boxes, so a new row starts as AND, a blank NOT and the first
        /// condition. Index 0 is valid because those boxes carry designer items.
        /// </summary>
        private void Init()
        {
            InitializeComponent();

            comboBoxCondition.SelectedIndex = 0;
            comboBoxNot.SelectedIndex = 0;
            comboBoxOperator.SelectedIndex = 0;
        }

        public bool UseOperator
        {
            get { return _useOperator; }
            set {
                _useOperator = value;
                comboBoxOperator.Visible = value;
            }
        }

        public SortedList Fields
        {
            get
            {
                return _fields;
            }
            set
            {
                // The current selection is read before rebinding so the same value can be looked
                // up again in the new list.
                object val = comboBoxFields.SelectedValue;

                _fields = null;
                _fields = value;

                if (_fields != null && _fields.Count > 0)
                {
                    // DataSource must be cleared before Items.Clear, because WinForms does not
                    // allow a combo box's Items collection to change while a data source is set.
                    comboBoxFields.DataSource = null;
                    comboBoxFields.Items.Clear();

                    comboBoxFields.DataSource = new System.Windows.Forms.BindingSource(_fields, null);
                    comboBoxFields.DisplayMember = "Key";
                    comboBoxFields.ValueMember = "Value";

                    Global_Fun.FindByValue(comboBoxFields, val);
                }
                else
                {
                    comboBoxFields.DataSource = null;
                    comboBoxFields.Items.Clear();
                }
            }
        }

        public SortedList Conditions
        {
            get
            {
                return _conditions;
            }
            set
            {
                object val = comboBoxCondition.SelectedValue;

                _conditions = value;

                if (_conditions != null && _conditions.Count > 0)
                {
                    comboBoxCondition.DataSource = new System.Windows.Forms.BindingSource(_conditions, null);
                    comboBoxCondition.DisplayMember = "Key";
                    comboBoxCondition.ValueMember = "Value";

                    Global_Fun.FindByValue(comboBoxCondition, val);
                }
                else
                {
                    comboBoxCondition.DataSource = null;
                    comboBoxCondition.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Get filter row as xml string
        ///</summary>
        public string XmlDataRow
        {
            get
            {
                // Each value is HTML-encoded so that quotes, ampersands and angle brackets cannot
                // break the attribute syntax. For example, a typed value a"b is written as
                // Value="a&quot;b".
                string row = "<ROW ";
                
                if (UseOperator == true)
                {
                    row += "Operator=\"" + HttpUtility.HtmlEncode(comboBoxOperator.Text) + "\" ";
                }
                else
                {
                    row += "Operator=\"\" ";
                }

                row += "Not=\"" + HttpUtility.HtmlEncode(comboBoxNot.Text) + "\" ";
                row += "FieldTitle=\"" + HttpUtility.HtmlEncode(comboBoxFields.Text) + "\" ";

                // With no selection, SelectedValue is null and ToString throws. The empty catch
                // then leaves the attribute as an empty string, and the condition below is handled
                // the same way.
                string fieldName = "";
                try
                {
                    fieldName = comboBoxFields.SelectedValue.ToString();
                    fieldName = HttpUtility.HtmlEncode(fieldName);
                }
                catch
                {
                }

                row += "FieldName=\"" + fieldName + "\" ";
                row += "ConditionTitle=\"" + HttpUtility.HtmlEncode(comboBoxCondition.Text) + "\" ";

                string condition = "";

                try
                {
                    condition = comboBoxCondition.SelectedValue.ToString();
                    condition = HttpUtility.HtmlEncode(condition);
                }
                catch
                {
                }

                row += "Condition=\"" + condition + "\" ";
                row += "Value=\"" + HttpUtility.HtmlEncode(textBoxValue.Text) + "\" ";
                row += "/>";

                return row;
            }
        }

        /// <summary>
        /// The condition value is used as a format string, with {0} taken from the field value and
        /// {1} from the typed text with its single quotes doubled. For example, take operator AND,
        /// a blank NOT, the condition "{0} LIKE '%{1}%'", field Subject and the text O'Neil. The
        /// result is "AND   Subject LIKE '%O''Neil%'", with three spaces because the blank NOT item
        /// is itself a space. Both boxes need a selection, since a null SelectedValue throws.
        /// </summary>
        public string GetSql(bool addOperator)
        {
            string sql = string.Empty;

            if (addOperator == true)
            {
                sql += comboBoxOperator.Text;
            }

            sql += " " + comboBoxNot.Text + " ";
            sql += string.Format(comboBoxCondition.SelectedValue.ToString(), comboBoxFields.SelectedValue, textBoxValue.Text.Replace("'", "''"));

            return sql;
        }

        private void comboBoxFields_DataSourceChanged(object sender, EventArgs e)
        {
            
        }

        private void comboBoxFields_DropDown(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 27-pixel panel docked to the top holds, from left to right, the
        /// operator, NOT, field and condition boxes, the value text box, and the add and delete
        /// buttons. The buttons use images 0 and 1 of imageListFilter, which is loaded from the
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_FilterRow));
            this.panelTop = new System.Windows.Forms.Panel();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.imageListFilter = new System.Windows.Forms.ImageList(this.components);
            this.buttonAdd = new System.Windows.Forms.Button();
            this.comboBoxNot = new System.Windows.Forms.ComboBox();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.comboBoxCondition = new System.Windows.Forms.ComboBox();
            this.comboBoxFields = new System.Windows.Forms.ComboBox();
            this.comboBoxOperator = new System.Windows.Forms.ComboBox();
            this.toolTipFilterRow = new System.Windows.Forms.ToolTip(this.components);
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.buttonDelete);
            this.panelTop.Controls.Add(this.buttonAdd);
            this.panelTop.Controls.Add(this.comboBoxNot);
            this.panelTop.Controls.Add(this.textBoxValue);
            this.panelTop.Controls.Add(this.comboBoxCondition);
            this.panelTop.Controls.Add(this.comboBoxFields);
            this.panelTop.Controls.Add(this.comboBoxOperator);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(516, 27);
            this.panelTop.TabIndex = 2;
            // 
            // buttonDelete
            // 
            this.buttonDelete.ImageIndex = 1;
            this.buttonDelete.ImageList = this.imageListFilter;
            this.buttonDelete.Location = new System.Drawing.Point(491, 1);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(24, 24);
            this.buttonDelete.TabIndex = 7;
            this.toolTipFilterRow.SetToolTip(this.buttonDelete, "Remove current filter condition");
            this.buttonDelete.UseVisualStyleBackColor = true;
            // 
            // imageListFilter
            // 
            this.imageListFilter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFilter.ImageStream")));
            this.imageListFilter.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListFilter.Images.SetKeyName(0, "Add");
            this.imageListFilter.Images.SetKeyName(1, "Delete");
            // 
            // buttonAdd
            // 
            this.buttonAdd.ImageIndex = 0;
            this.buttonAdd.ImageList = this.imageListFilter;
            this.buttonAdd.Location = new System.Drawing.Point(465, 1);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(24, 24);
            this.buttonAdd.TabIndex = 6;
            this.toolTipFilterRow.SetToolTip(this.buttonAdd, "Insert filter condition bellow");
            this.buttonAdd.UseVisualStyleBackColor = true;
            // 
            // comboBoxNot
            // 
            this.comboBoxNot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNot.FormattingEnabled = true;
            this.comboBoxNot.Items.AddRange(new object[] {
            " ",
            "NOT"});
            this.comboBoxNot.Location = new System.Drawing.Point(75, 3);
            this.comboBoxNot.Name = "comboBoxNot";
            this.comboBoxNot.Size = new System.Drawing.Size(52, 21);
            this.comboBoxNot.TabIndex = 4;
            // 
            // textBoxValue
            // 
            this.textBoxValue.Location = new System.Drawing.Point(345, 4);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(114, 20);
            this.textBoxValue.TabIndex = 3;
            // 
            // comboBoxCondition
            // 
            this.comboBoxCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition.FormattingEnabled = true;
            this.comboBoxCondition.Items.AddRange(new object[] {
            "contains",
            "starting",
            "equal",
            "is empty"});
            this.comboBoxCondition.Location = new System.Drawing.Point(254, 3);
            this.comboBoxCondition.Name = "comboBoxCondition";
            this.comboBoxCondition.Size = new System.Drawing.Size(85, 21);
            this.comboBoxCondition.TabIndex = 2;
            // 
            // comboBoxFields
            // 
            this.comboBoxFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFields.FormattingEnabled = true;
            this.comboBoxFields.Location = new System.Drawing.Point(135, 3);
            this.comboBoxFields.Name = "comboBoxFields";
            this.comboBoxFields.Size = new System.Drawing.Size(113, 21);
            this.comboBoxFields.TabIndex = 1;
            this.comboBoxFields.DropDown += new System.EventHandler(this.comboBoxFields_DropDown);
            this.comboBoxFields.DataSourceChanged += new System.EventHandler(this.comboBoxFields_DataSourceChanged);
            // 
            // comboBoxOperator
            // 
            this.comboBoxOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperator.FormattingEnabled = true;
            this.comboBoxOperator.Items.AddRange(new object[] {
            "AND",
            "OR"});
            this.comboBoxOperator.Location = new System.Drawing.Point(3, 3);
            this.comboBoxOperator.Name = "comboBoxOperator";
            this.comboBoxOperator.Size = new System.Drawing.Size(67, 21);
            this.comboBoxOperator.TabIndex = 0;
            // 
            // C_FilterRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelTop);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "C_FilterRow";
            this.Size = new System.Drawing.Size(516, 27);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
