/*
 * A user control that keeps a sorted list of C_Buddy controls, shows them in a scrolling flow
 * panel, and loads and saves them through a DataSet table named "Buddies". LoadBuddies clears the
 * list, has C_Data fill the DataSet, and builds one buddy per row. Each buddy then goes through
 * AddBuddy, which gives it an id and a sort key. InsertBuddies must be called afterwards to put
 * the buddies on screen. SaveBudies writes each buddy's RowState back into table rows, removes
 * deleted buddies from the list, marks the rest Unchanged, and hands the table to C_Data.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Imaging;
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
  public class C_Buddies : UserControl
  {
    private DbConnection _dbConnection;

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Wird als Container verwendet, der die einzelnen C_Buddy - Controls enthält.
    /// </summary>
    public FlowLayoutPanel panelBuddies;

    private C_Data data = new C_Data();
    private DataSet dsBuddies = new DataSet("DATASET");
    /// <summary>
    /// Keys come from GetSortName and are compared case-insensitively, so the list stays ordered by
    /// OrderIndex and then BuddyId.
    /// </summary>
    private SortedList _buddies = new SortedList(new CaseInsensitiveComparer());
    /// <summary>
    /// Starts at -1 so the first id that AddBuddy assigns is 0.
    /// </summary>
    private int _maxId = -1;

    public int MaxId
    {
      get { return _maxId; }
      set { _maxId = value; }
    }

    /// <summary>
    /// Contains a SortedList with C_Buddy (that is a 'Control' that is based on 'Panel' 
    /// containing image, email, label) as Items where the sort name of the C_Buddy is the key.
    /// </summary>
    public SortedList Buddies
    {
      get { return _buddies; }
      set
      {
        _buddies = value;
      }
    }


    public C_Buddies()
    {
      InitializeComponent();
    }



    public DbConnection DbConnection
    {
      get { return _dbConnection; }
      set { _dbConnection = value; }
    }



    #region Methods for adding, editing, deleting and drawing the items
    /// <summary>
    /// Adds 'Buddies' as Buddies to the 'Buddies' control 
    /// and inserts the buddy_controls.
    /// </summary>
    public void AddBuddies(int length)
    {
      this.Buddies.Clear();
      C_Buddy buddy = new C_Buddy();
      // Each blank buddy goes through AddBuddy, which assigns it the next id if its BuddyId is
      // int.MinValue.
      for (int i = 0; i < length; i++)
      {
        buddy = new C_Buddy();
        AddBuddy(buddy);
      }
      InsertBuddies();
    }


    /// <summary>
    /// Inserts the current Buddies.
    /// </summary>
    public void InsertBuddies()
    {
      // The scroll offset is captured before the panel's controls are cleared, so the view can be
      // restored at the end.
      Point aPoint = panelBuddies.AutoScrollPosition;
      panelBuddies.SuspendLayout();
      
      panelBuddies.Controls.Clear();
      int count = 0;
      int nextTop = 0;
      for (int i = 0; i < _buddies.Values.Count; i++)
      {
        C_Buddy aBuddy = (C_Buddy)_buddies.GetByIndex(i);
        // Hidden buddies are added only when the settings form's "show hidden" box is checked, so
        // Program.FormSettings must exist before this runs.
        if (!aBuddy.HiddeBuddy || Program.FormSettings.checkBoxShowHiddenBuddies.Checked)
        {
          // nextTop adds up the preferred heights of the buddies shown so far, so each visible
          // buddy's Top sits just below the one before it.
          aBuddy.Top = nextTop;
          nextTop += aBuddy.PreferredSize.Height;
          aBuddy.EnableToolTips = Program.FormSettings.checkBoxShowToolTips.Checked;
          panelBuddies.Controls.Add(aBuddy);
          count++;
        }
      }
      panelBuddies.ResumeLayout();
      // The AutoScrollPosition getter returns negative offsets while the setter expects positive
      // ones, hence Math.Abs on the saved Y.
      panelBuddies.AutoScrollPosition = new Point(Math.Abs(panelBuddies.AutoScrollPosition.X), Math.Abs(aPoint.Y));
    }

    /// <summary>
    /// Adds a C_Buddy to this 'Buddies' control that contains 
    /// the pictures of your buddies or buddies etc..
    /// </summary>
    /// <param name="buddy">The created buddy.</param>
    public void AddBuddy(C_Buddy buddy)
    {
      buddy.Buddies = this;

      string sortName = buddy.labelBuddyName.Text;
      bool success = false;
      int attemptCount = 0;

      // int.MinValue means the buddy has no id yet, so it gets MaxId + 1. A buddy that already has
      // an id raises MaxId instead, so later new buddies get ids above it. For example, after
      // loading ids 3 and 7, MaxId is 7 and the next new buddy gets 8.
      if (buddy.BuddyId == int.MinValue)
      {
        MaxId++;
        buddy.BuddyId = MaxId;
      }
      else
      {
        // Introduced as a workaround for the problem that without that actions,
        // new buddies won't have a shifted BuddyId
        if (MaxId < buddy.BuddyId)
          MaxId = buddy.BuddyId;
      }

      // This replaces the label-text key with the OrderIndex/BuddyId key; the label text is used
      // again only in the retry keys below.
      sortName = GetSortName(buddy, sortName);

      while (!success)
      {
        try
        {
          // SortedList.Add throws on a duplicate key. The catch then retries with the label text
          // plus an increasing counter, for example "Name___{1}___", until a free key is found.
          this._buddies.Add(sortName, buddy);
          // Control.Name - Namen setzen
          buddy.Name += this._buddies.Count;
          success = true;
        }
        catch
        {
          attemptCount++;
          sortName = buddy.labelBuddyName.Text + "___{" + attemptCount + "}___";
        }
      }
    }

    private static string GetSortName(C_Buddy buddy, string sortName)
    {
      int index = buddy.OrderIndex;
      // D5 zero-pads both numbers so that string order matches numeric order for values from 0 to
      // 99999. For example, OrderIndex 12 and BuddyId 3 give "00012_00003".
      sortName = index.ToString("D5") + "_" + buddy.BuddyId.ToString("D5");
      return sortName;
    }
    #endregion Methods for adding, editing, deleting and drawing the items


    #region Methods for loading and saving the Buddies list

    public Exception SaveBudies()
    {
      return SaveBudies(@"Buddies.Xml");
    }

    public Exception SaveBudies(String path)
    {
      Exception exception = null;


      DataTable tabBuddies = null;

      // With no loaded DataSet, the table schema is built here, and SetTableBuddies makes Id the
      // primary key.
      if (dsBuddies == null || dsBuddies.Tables.Count == 0)
      {
        tabBuddies = new DataTable("Buddies");

        tabBuddies.Columns.Add("Id", typeof(int));
        tabBuddies.Columns.Add("Hidden");
        tabBuddies.Columns.Add("Stat");
        tabBuddies.Columns.Add("Name");
        tabBuddies.Columns.Add("Email");
        tabBuddies.Columns.Add("FilterField");
        tabBuddies.Columns.Add("Templates");
        tabBuddies.Columns.Add("NotifySound");
        tabBuddies.Columns.Add("Image", typeof(byte[]));
        tabBuddies.Columns.Add("OrderIndex", typeof(int));

        SetTableBuddies(tabBuddies);
        
        dsBuddies = new DataSet("DATASET");
        dsBuddies.Tables.Add(tabBuddies);
      }
      else
        tabBuddies = dsBuddies.Tables["Buddies"];

      
      foreach(object key in _buddies.Values)
      {
        C_Buddy aBuddy =(C_Buddy)key;

        DataRow aRow = aBuddy.Row;

        // Only buddies flagged Added or Modified are written. A buddy without a row gets a new
        // row, which stays detached until the step further down adds it to the table.
        if (aBuddy.RowState == DataRowState.Modified || aBuddy.RowState == DataRowState.Added)
        {
          if (aRow == null)
            aRow = tabBuddies.NewRow();
          aRow.BeginEdit();

          aRow["Id"] = aBuddy.BuddyId;
          aRow["Hidden"] = aBuddy.HiddeBuddy;
          aRow["Name"] = aBuddy.labelBuddyName.Text;
          aRow["Email"] = aBuddy.EmailAddressesString;

          // The filter is stored as Base64 of its UTF-16 bytes; LoadBuddies reverses this.
          string sFilter = aBuddy.Filter;
          if (sFilter != null)
            sFilter = Convert.ToBase64String(Encoding.Unicode.GetBytes(sFilter));
          aRow["FilterField"] = sFilter;

          aRow["Templates"] = null;
          String state = aBuddy.State;
          // A "P" suffix in Stat records that unsecure content is not blocked. LoadBuddies removes
          // every "P" from the state when reading it back.
          if (!aBuddy.BlockUnsecureContent)
            state += "P";
          aRow["Stat"] = state;
          aRow["OrderIndex"] = aBuddy.OrderIndex;

          if (aBuddy.pictureBoxBuddy.Image != null)
          {
            try
            {
              float scale;
              int width = aBuddy.pictureBoxBuddy.Image.Width;

              if (aBuddy.pictureBoxBuddy.Image.Height > width)
                width = aBuddy.pictureBoxBuddy.Image.Height;

              // This is integer division, so scale is a whole number. Images whose longer side is
              // under 320 px give 0 and keep their size. For example, an 800x600 image gives scale
              // 2 and a 400x300 icon.
              scale = width/320;

              int buddyIconWidth = aBuddy.pictureBoxBuddy.Image.Width;
              int buddyIconHeight = aBuddy.pictureBoxBuddy.Image.Height;

              if (scale != 0)
              {
                buddyIconWidth = (int) (Math.Truncate(aBuddy.pictureBoxBuddy.Image.Width/scale));
                buddyIconHeight = (int) (Math.Truncate(aBuddy.pictureBoxBuddy.Image.Height/scale));
              }


              // The image is redrawn at the scaled size and stored as BMP bytes. DataTable column
              // names are matched case-insensitively, so "image" finds the Image column.
              Bitmap destImg = new Bitmap(aBuddy.pictureBoxBuddy.Image, new Size(buddyIconWidth, buddyIconHeight));
              Graphics gr = Graphics.FromImage(destImg);

              gr.DrawImage(aBuddy.pictureBoxBuddy.Image,
                           new Rectangle(0, 0, buddyIconWidth, buddyIconHeight));
              MemoryStream ms = new MemoryStream();

              destImg.Save(ms, ImageFormat.Bmp);


              byte[] dataArr = ms.ToArray();
              gr.Dispose();
              aRow["image"] = dataArr;
            }
            catch
            {
              throw;
            }
          }
          aRow.EndEdit();

          // Only a freshly created row is still Detached. It is added to the table here and linked
          // to the buddy, so the next save updates it in place.
          if (aRow.RowState == DataRowState.Detached)
          {
            tabBuddies.Rows.Add(aRow);
            aBuddy.Row = aRow;
          }
        }
        // A deleted buddy marks its row deleted in the table. The buddy itself is removed from the
        // list in the loop below.
        if (aBuddy.RowState == DataRowState.Deleted)
        {
          if (aBuddy.Row != null)
          {
            aBuddy.Row.Delete();
          }
        }
      }


      // Walking backwards lets RemoveAt run without shifting the entries still to be visited.
      // Surviving buddies are reset to Unchanged, so the next save skips them until they change
      // again.
      for (int index = Buddies.Count-1; index >= 0; index--)
      {
        object key = Buddies.GetKey(index);
        C_Buddy aBuddy = Buddies[key] as C_Buddy;
        {
          if (aBuddy.RowState == DataRowState.Deleted)
          {
            try
            {
              int idx = Buddies.IndexOfValue(aBuddy);
              Buddies.RemoveAt(idx);
            }
            catch
            {}
          }
          else
          {
            aBuddy.RowState = DataRowState.Unchanged;
          }
        }
      }
      // Nothing in this method assigns exception. Any error from the image step or from this call
      // propagates instead of being returned.
      data.SaveDataTableBuddies(tabBuddies);

      return exception;
    }

    /// <summary>
    /// Loads the buddies and wraps them into 'Buddy' - objects.
    /// </summary>
    public Exception LoadBuddies()
    {
      // Loads from C_Data's FbLite connection, not from the DbConnection property.
      return LoadBuddies(data.FbLite.Connection);
    }

    /// <summary>
    /// Loads the buddies and wraps them into 'Buddy' - objects.
    /// </summary>
    public Exception LoadBuddies(DbConnection dbConnection)
    {
      Exception exception = null;

      Buddies.Clear();

      data.LoadBuddies(dbConnection, dsBuddies);

      try
      {
        // Only the first table of the DataSet is read. An empty or missing table leaves the list
        // empty.
        if (dsBuddies != null && dsBuddies.Tables.Count > 0 && dsBuddies.Tables[0].Rows.Count > 0)
        {
          DataTable tab = dsBuddies.Tables[0];
          foreach (DataRow row in tab.Rows)
          {
            C_Buddy aBuddy = new C_Buddy();
            aBuddy.Row = row;

            int id = 0;
            // Each field is read only when it is not DBNull and parses. If not, the buddy keeps
            // its own default value.
            if (row["Id"] != DBNull.Value && int.TryParse(row["Id"].ToString(), out id))
              aBuddy.BuddyId = id;
            int roderIndex = 0;
            if (row["OrderIndex"] != DBNull.Value && int.TryParse(row["OrderIndex"].ToString(), out roderIndex))
              aBuddy.OrderIndex = roderIndex;

            bool hidden = false;
            if (row["Hidden"] != DBNull.Value && bool.TryParse(row["Hidden"].ToString(), out hidden))
              aBuddy.HiddeBuddy = hidden;

            if (row["Name"] != DBNull.Value)
              aBuddy.labelBuddyName.Text = row["Name"].ToString();
            if (row["Email"] != DBNull.Value)
              aBuddy.EmailAddressesString = row["Email"].ToString();

            String sevCode = C_Functions.GetFieldValueString(row, "Stat");
            if (sevCode != null && sevCode.Contains("P"))
            {
              aBuddy.BlockUnsecureContent = false;
              sevCode = sevCode.Replace("P", "");
            }
            aBuddy.State = sevCode;

            string sFilter = C_Functions.GetFieldValueString(row, "FilterField");
            if (sFilter != null)
              sFilter = Encoding.Unicode.GetString(Convert.FromBase64String(sFilter));
            aBuddy.Filter = sFilter;

            // If the image bytes cannot be decoded, the error is ignored and the buddy is kept
            // without a picture.
            if (row["Image"] != DBNull.Value)
            {
              try
              {
                MemoryStream ms = new MemoryStream((byte[]) row["Image"]);
                aBuddy.pictureBoxBuddy.Image = Image.FromStream(ms);
                aBuddy.ResizeBuddy();
              }
              catch
              {
              }
            }
            // AddBuddy keys the buddy by OrderIndex and Id and raises MaxId to the highest loaded
            // id.
            this.AddBuddy(aBuddy);
          }
        }
      }
      catch (Exception exc)
      {
        // Errors are returned rather than thrown. Buddies added before the failing row stay in the
        // list.
        exception = exc;
      }
      return exception;
    }

    public static void SetTableBuddies(DataTable tab)
    {
      // Makes Id the table's primary key through C_Data.
      C_Data.SetFieldAsPrimaryKey(tab,"Id", true);
    }
    #endregion Methods for loading and saving the Buddies list

    #region Component Designer generierter Code

    /// <summary>
    /// Disposes designer components and then the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Code für die Designeruntersttzung - nicht mit dem Code-Editor verndern
    /// <summary> 
    /// Erforderliche Methode fr die Designeruntersttzung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor gendert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelBuddies = new System.Windows.Forms.FlowLayoutPanel();
      this.SuspendLayout();
      // 
      // panelBuddies
      // 
      this.panelBuddies.AutoScroll = true;
      this.panelBuddies.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelBuddies.Location = new System.Drawing.Point(0, 0);
      this.panelBuddies.Margin = new System.Windows.Forms.Padding(0);
      this.panelBuddies.Name = "panelBuddies";
      this.panelBuddies.Size = new System.Drawing.Size(122, 579);
      this.panelBuddies.TabIndex = 1;
      // 
      // C_Buddies
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelBuddies);
      this.Margin = new System.Windows.Forms.Padding(2);
      this.Name = "C_Buddies";
      this.Size = new System.Drawing.Size(122, 579);
      this.ResumeLayout(false);
    }
    #endregion Code für die Designeruntersttzung - nicht mit dem Code-Editor verndern
    #endregion
  }
}
