/*
 * Edits a list of filter rows in a WinForms control and turns them into XML and a SQL condition
 * string. Each C_FilterRow in flowLayoutPanelFilter receives the Fields and Conditions lists,
 * which a handler of OnFieldsConditions can refill before rows are built. The DataSet, XmlString
 * and Sql getters all read the rows through GetDataSetXmlString. Setting XmlString or DataSet
 * rebuilds the rows from a single-table DataSet. The static GetSql overloads need no control and
 * format each row's columns into one clause.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace EasyEmailClassLibrary
{
  public class C_FilterBuilder : UserControl
  {
    /// <summary>
    /// Both DataSet accessors reassign this field. The getter returns a freshly parsed copy each
    /// time, so edits to a returned DataSet never reach the rows.
    /// </summary>
    private DataSet _dataSet;
    /// <summary>
    /// Keeps the last text given to XmlString, but the XmlString getter ignores it and rebuilds
    /// from the rows.
    /// </summary>
    private string _xmlString;
    /// <summary>
    /// Condition text that lets a row with an empty value box be kept; GetDataSetXmlString compares
    /// it ignoring case.
    /// </summary>
    private string _emptyConditionName = string.Empty;
    private System.Collections.SortedList _fields = new System.Collections.SortedList();
    private System.Collections.SortedList _conditions = new System.Collections.SortedList();
    /// <summary>
    /// Template row, and the source that gets copied when Add is clicked on a row that is not in
    /// the panel.
    /// </summary>
    private C_FilterRow _c_FilterRowFirst = new C_FilterRow();

    private IContainer components;
    private FlowLayoutPanel flowLayoutPanelFilter;
    private Panel panelTop;
    private Label labelDefine;
    private Label labelTitle;

    public C_FilterBuilder()
    {
      this.InitializeComponent();
      // With its operator and delete controls hidden, the first row has no joining operator and
      // cannot be removed; only its Add button is wired.
      _c_FilterRowFirst.comboBoxOperator.Visible = false;
      _c_FilterRowFirst.buttonDelete.Visible = false;
      _c_FilterRowFirst.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
      this.flowLayoutPanelFilter.Controls.Add(_c_FilterRowFirst);
      // No handler can be attached to OnFieldsConditions yet, so this call only copies the lists
      // into the first row.
      this.Initialize();
    }

    public void Initialize()
    {
      // Raised first so a handler can assign Fields and Conditions, whose setters push them into
      // every row, before they are copied to the first row.
      if (OnFieldsConditions != null)
      {
        OnFieldsConditions(this, new EventArgs());
      }
      _c_FilterRowFirst.Fields = this.Fields;
      _c_FilterRowFirst.Conditions = this.Conditions;
    }


    public event EventHandler OnFieldsConditions;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SortedList Fields
    {
      get
      {
        return _fields;
      }
      set
      {
        // Every row gets this same list instance; rows made by the Add button get clones instead.
        _fields = value;
        _c_FilterRowFirst.Fields = value;
        // The foreach cast needs every control in the panel to be a C_FilterRow; any other control
        // would throw InvalidCastException.
        foreach (C_FilterRow uc in flowLayoutPanelFilter.Controls)
        {
          uc.Fields = value;
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public SortedList Conditions
    {
      get
      {
        return _conditions;
      }
      set
      {
        _conditions = value;
        _c_FilterRowFirst.Conditions = value;
        foreach (C_FilterRow t in flowLayoutPanelFilter.Controls)
        {
          t.Conditions = value;
        }
      }
    }

    public C_FilterRow C_FilterRowFirst
    {
      get
      {
        return _c_FilterRowFirst;
      }
      set
      {
        // The old row leaves both the panel and this control's collection, and the new row is
        // added to neither here.
        if (_c_FilterRowFirst != null)
        {
          this.flowLayoutPanelFilter.Controls.Remove(this._c_FilterRowFirst);
          this.Controls.Remove(_c_FilterRowFirst);
        }

        _c_FilterRowFirst = value;
        _c_FilterRowFirst.Fields = this.Fields;
        _c_FilterRowFirst.Conditions = this.Conditions;
      }
    }

    /// <summary>
    /// XML string reprezentation Data staructure
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public String XmlString
    {
      get
      {
        return this.GetDataSetXmlString();
      }
      set
      {
        // Null or unparsable text is caught, leaving an empty DataSet with no tables. The DataSet
        // setter then keeps the current rows.
        _xmlString = value;
        DataSet ds = new DataSet("DATASET");
        
        try
        {
          StringReader reader = new StringReader(value);
          ds.ReadXml(reader);
          reader.Close();
        }
        catch
        {
        }

        this.DataSet = ds;
      }
    }
    public String EmptyConditionName
    {
      get
      {
        return _emptyConditionName;
      }
      set
      {
        _emptyConditionName = value;  
      }
    }

    public DataSet DataSet
    {
      get
      {
        // Round-trips the current rows through XML on every read; a parse error yields an empty
        // DataSet.
        _dataSet = new DataSet("DATASET");
        try
        {
          String xmlStr = this.GetDataSetXmlString();
          StringReader reader = new StringReader(xmlStr);
          _dataSet.ReadXml(reader);
          reader.Close();
        }
        catch
        {
        }

        return _dataSet;
      }
      set
      {
        _dataSet = value;
        // Runs before the table check, so the event fires and the first row is refreshed even for
        // null or multi-table values.
        this.Initialize();
        if (_dataSet != null)
        {
          if (_dataSet.Tables.Count == 1)
          {
            if (OnFieldsConditions != null)
            {
              OnFieldsConditions(this, new EventArgs());
            }

            // Also drops _c_FilterRowFirst, though the field still refers to it; a table with no
            // rows leaves the panel empty.
            flowLayoutPanelFilter.Controls.Clear();
            Boolean firstRow = true;
            
            C_FilterRow u_FilterRow;
            foreach (DataRow row in _dataSet.Tables[0].Rows)
            {
              u_FilterRow = new C_FilterRow(Fields, Conditions, row);
              u_FilterRow.buttonAdd.Click += new System.EventHandler(buttonAdd_Click);
              // Only the first DataRow's row lacks delete and operator; three DataRows give one
              // such row followed by two with both.
              u_FilterRow.buttonDelete.Visible = !firstRow;
              if (!firstRow) u_FilterRow.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
              u_FilterRow.UseOperator = !firstRow;
              flowLayoutPanelFilter.Controls.Add(u_FilterRow);
              firstRow = false;
            }

          }
        }

      }

    }

    public String GetDataSetXmlString()
    {
      String returnString = String.Empty;

      try
      {
        foreach (C_FilterRow u_FilterRow in flowLayoutPanelFilter.Controls)
        {
          // With EmptyConditionName "is empty", a blank row whose condition is "Is Empty" is kept,
          // while a blank row with "=" is dropped.
          if (!String.IsNullOrEmpty(u_FilterRow.textBoxValue.Text)|(u_FilterRow.comboBoxCondition.Text.ToLower() == this.EmptyConditionName.ToLower()))
          {
            returnString += u_FilterRow.XmlDataRow;
          }
        }
        // No kept rows give "<DATASET></DATASET>". If an exception escapes the loop, the rows
        // gathered so far are returned without this wrapper.
        returnString = "<DATASET>" + returnString + "</DATASET>";
      }
      catch
      {
      }

      return returnString;
    }


    void buttonAdd_Click(object sender, EventArgs e)
    {
      C_FilterRow u_FilterRow = null;

      // The clicked button's grandparent is taken as its row. If that row is in the panel it is
      // copied; otherwise the template is copied.
      if (flowLayoutPanelFilter.Controls.Contains((sender as Control).Parent.Parent))
      {
        u_FilterRow = new C_FilterRow((sender as Control).Parent.Parent as C_FilterRow);
      }
      else
      {
        u_FilterRow = new C_FilterRow(this._c_FilterRowFirst);
      }            
      // The new row is handed shallow copies of the lists, not the builder's own instances.
      u_FilterRow.Fields = Fields.Clone() as SortedList;
      u_FilterRow.Conditions = Conditions.Clone() as SortedList;
      u_FilterRow.buttonAdd.Click += new System.EventHandler(buttonAdd_Click);
      u_FilterRow.buttonDelete.Click += new System.EventHandler(buttonDelete_Click);
      u_FilterRow.UseOperator = true;

      flowLayoutPanelFilter.Controls.Add(u_FilterRow);

      // Add appends at the end, so the row is then moved to just after its source: with rows A, B,
      // C, clicking Add on A gives A, new, B, C.
      if (flowLayoutPanelFilter.Controls.Contains((sender as Control).Parent.Parent))
      {
        int i = flowLayoutPanelFilter.Controls.GetChildIndex((sender as Control).Parent.Parent);
        if (i >= 0)
        {
          flowLayoutPanelFilter.Controls.SetChildIndex(u_FilterRow, i + 1);
        }
      }

    }
    
    void buttonDelete_Click(object sender, EventArgs e)
    {
      Control u_ButtonDelete = (sender as Control).Parent.Parent;
      // The row is only taken out of the panel, not disposed.
      flowLayoutPanelFilter.Controls.Remove(u_ButtonDelete);
    }

    private void U_FilterBuilder_Load(object sender, EventArgs e)
    {
    }


    public String Sql
    {
      get
      {
        return GetSql(this.GetDataSetXmlString());
      }
    }

    /// <summary>
    /// Null or bad XML is caught, and whatever ReadXml loaded is passed on.
    /// </summary>
    public static String GetSql(String xmlDataSetStr)
    {
      DataSet ds = new DataSet("DATASET");
      try
      {
        StringReader reader = new StringReader(xmlDataSetStr);
        ds.ReadXml(reader);
        reader.Close();
      }
      catch
      {
      }


      return GetSql(ds);
    }

    public static String GetSql(DataSet dataSet)
    {
      String returnSql = null;
      // Gives null for a null DataSet or one without tables, and an empty string for a table with
      // no rows; only Tables[0] is read.
      if (dataSet != null)
      {
        if (dataSet.Tables.Count > 0)
        {
          returnSql = String.Empty;
          foreach (DataRow row in dataSet.Tables[0].Rows)
          {
            // A missing Operator gives null, which concatenates as nothing; the final Trim strips
            // the first row's leading space.
            returnSql += Global_Fun.GetFieldValueString(row, "Operator");
            String notStr = Global_Fun.GetFieldValueString(row, "Not").Trim();
            if (!String.IsNullOrEmpty(notStr))
            {
              returnSql += " " + Global_Fun.GetFieldValueString(row, "Not");
            }
            String value = Global_Fun.GetFieldValueString(row, "Value");
            if (value != null)
            {
              // Doubling single quotes keeps the value inside a quoted SQL literal, so O'Neil
              // becomes O''Neil.
              value = value.Replace("'", "''");
            }
            // Condition is a format string with {0} for the field and {1} for the value. Operator
            // "AND", Condition "{0} = '{1}'", FieldName "Name" and Value "O'Neil" append "AND Name
            // = 'O''Neil' ". A null Condition makes String.Format throw, and nothing here catches
            // it.
            returnSql += " " + String.Format(Global_Fun.GetFieldValueString(row, "Condition"), Global_Fun.GetFieldValueString(row, "FieldName"), value);
            returnSql += " ";
          }
          returnSql = returnSql.Trim();
        }
      }
      return returnSql;
    }


    #region Component Designer generated code


    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// flowLayoutPanelFilter fills the space left by labelTitle and the hidden panelTop, so
    /// labelDefine shows only if panelTop is made visible.
    /// </summary>
    private void InitializeComponent()
    {
      this.flowLayoutPanelFilter = new System.Windows.Forms.FlowLayoutPanel();
      this.panelTop = new System.Windows.Forms.Panel();
      this.labelDefine = new System.Windows.Forms.Label();
      this.labelTitle = new System.Windows.Forms.Label();
      this.panelTop.SuspendLayout();
      this.SuspendLayout();
      // 
      // flowLayoutPanelFilter
      // 
      this.flowLayoutPanelFilter.AutoScroll = true;
      this.flowLayoutPanelFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanelFilter.Location = new System.Drawing.Point(0, 71);
      this.flowLayoutPanelFilter.Margin = new System.Windows.Forms.Padding(0);
      this.flowLayoutPanelFilter.Name = "flowLayoutPanelFilter";
      this.flowLayoutPanelFilter.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
      this.flowLayoutPanelFilter.Size = new System.Drawing.Size(565, 193);
      this.flowLayoutPanelFilter.TabIndex = 2;
      // 
      // panelTop
      // 
      this.panelTop.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
      this.panelTop.Controls.Add(this.labelDefine);
      this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelTop.Location = new System.Drawing.Point(0, 0);
      this.panelTop.Name = "panelTop";
      this.panelTop.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
      this.panelTop.Size = new System.Drawing.Size(565, 42);
      this.panelTop.TabIndex = 1;
      this.panelTop.Visible = false;
      // 
      // labelDefine
      // 
      this.labelDefine.AutoSize = true;
      this.labelDefine.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelDefine.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.labelDefine.Location = new System.Drawing.Point(20, 0);
      this.labelDefine.Name = "labelDefine";
      this.labelDefine.Size = new System.Drawing.Size(151, 13);
      this.labelDefine.TabIndex = 1;
      this.labelDefine.Text = "Create and add filter condition:";
      // 
      // labelTitle
      // 
      this.labelTitle.AutoSize = true;
      this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelTitle.ForeColor = System.Drawing.SystemColors.MenuHighlight;
      this.labelTitle.Location = new System.Drawing.Point(0, 42);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Padding = new System.Windows.Forms.Padding(20, 16, 0, 0);
      this.labelTitle.Size = new System.Drawing.Size(103, 29);
      this.labelTitle.TabIndex = 3;
      this.labelTitle.Text = "Filter conditions:";
      // 
      // C_FilterBuilder
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.flowLayoutPanelFilter);
      this.Controls.Add(this.labelTitle);
      this.Controls.Add(this.panelTop);
      this.Name = "C_FilterBuilder";
      this.Size = new System.Drawing.Size(565, 264);
      this.Load += new System.EventHandler(this.U_FilterBuilder_Load);
      this.panelTop.ResumeLayout(false);
      this.panelTop.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
