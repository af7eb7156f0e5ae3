/*
 * Lets the user edit the e-mail templates in a copy of a DataSet and then save them. The
 * constructor takes the caller's set, or loads one through C_EmailTemplates, and makes sure a
 * table exists. It then binds that table through bindingSourceTemplates to the list box and to
 * each text box. Every change of the current row goes through
 * bindingSourceTemplates_CurrentChanged, which sets the Default check box and enables or disables
 * the edit panel. New and Delete change the same table, and OK commits the pending edit before the
 * whole DataSet is handed back to C_EmailTemplates for saving.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EasyEmailClient
{
    /// <summary>
    /// Manages the e-mail templates of the EmailTemplate table: name, description, From, To,
    /// subject, text (%body% marks where the message text goes) and the default template.
    /// </summary>
    public partial class FormEmailTemplate : Form
    {
        private readonly C_EmailTemplates _emailTemplates = new C_EmailTemplates();
        private readonly DataSet _dsTemplates;

        /// <summary>
        /// Edits a copy of the given templates, or templates read from the database when null.
        /// </summary>
        public FormEmailTemplate(DataSet dsTemplates)
        {
            InitializeComponent();
            // Copy() keeps the caller's DataSet unchanged until OK saves, so a cancelled dialog
            // leaves it as it was.
            _dsTemplates = dsTemplates != null ? dsTemplates.Copy() : new DataSet("DATASET");
            if (_dsTemplates.Tables.Count == 0)
            {
                _emailTemplates.LoadEmailTemplates(_dsTemplates);
            }
            // Runs when loading from the database also left no table; the empty table created here
            // keeps the Tables[0] references below and in every handler valid.
            if (_dsTemplates.Tables.Count == 0)
            {
                _dsTemplates.Tables.Add(_emailTemplates.CreateTableEmailTemplate());
            }
            bindingSourceTemplates.DataSource = _dsTemplates.Tables[0];
            listBoxTemplates.DataSource = bindingSourceTemplates;
            listBoxTemplates.DisplayMember = "TemplateName";
            textBoxTemplateName.DataBindings.Add("Text", bindingSourceTemplates, "TemplateName");
            textBoxDescription.DataBindings.Add("Text", bindingSourceTemplates, "TemplateDescription");
            textBoxFrom.DataBindings.Add("Text", bindingSourceTemplates, "EmailFrom");
            textBoxTo.DataBindings.Add("Text", bindingSourceTemplates, "EmailTo");
            textBoxSubject.DataBindings.Add("Text", bindingSourceTemplates, "Subject");
            textBoxTemplateText.DataBindings.Add("Text", bindingSourceTemplates, "TemplateText");
            // Called once by hand so the check box and panel match the first row, or show disabled
            // for an empty table, before any CurrentChanged event has fired.
            bindingSourceTemplates_CurrentChanged(this, EventArgs.Empty);
        }

        #region Methods
        private DataRow CurrentRow()
        {
            DataRowView view = bindingSourceTemplates.Current as DataRowView;
            return view == null ? null : view.Row;
        }

        private void bindingSourceTemplates_CurrentChanged(object sender, EventArgs e)
        {
            DataRow row = CurrentRow();
            // IsDefault holds the text "True" or DBNull, never a bool, so it is compared with
            // bool.TrueString.
            checkBoxDefault.Checked = row != null && row["IsDefault"].ToString() == bool.TrueString;
            panelTemplate.Enabled = row != null;
        }

        /// <summary>
        /// Only one template is the default: ticking it clears the mark on the others.
        /// </summary>
        private void checkBoxDefault_Click(object sender, EventArgs e)
        {
            DataRow current = CurrentRow();
            if (current == null)
            {
                return;
            }
            foreach (DataRow row in _dsTemplates.Tables[0].Rows)
            {
                // Reading a field of a deleted row throws, and rows removed through Delete stay in
                // Rows with state Deleted until the changes are accepted.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                if (row == current)
                {
                    // Unticking stores DBNull rather than "False", so no template is the default
                    // at all.
                    row["IsDefault"] = checkBoxDefault.Checked ? (object)bool.TrueString : DBNull.Value;
                }
                else if (checkBoxDefault.Checked && row["IsDefault"].ToString() == bool.TrueString)
                {
                    row["IsDefault"] = DBNull.Value;
                }
            }
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            DataTable table = _dsTemplates.Tables[0];
            DataRow row = table.NewRow();
            // The number counts every row still in Rows: with two rows the new one is named
            // "Template 3" and gets OrderIndex 2.
            row["TemplateName"] = "Template " + (table.Rows.Count + 1);
            row["OrderIndex"] = table.Rows.Count;
            row["TemplateText"] = String.Empty;
            table.Rows.Add(row);
            // The added row is last in the binding source, so this makes it current for editing.
            bindingSourceTemplates.Position = bindingSourceTemplates.Count - 1;
            // Mono raises no CurrentChanged when the first row of an empty list becomes current.
            bindingSourceTemplates_CurrentChanged(this, EventArgs.Empty);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (bindingSourceTemplates.Current != null)
            {
                bindingSourceTemplates.RemoveCurrent();
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Commits a value still being typed into a bound text box; without it the last edit
            // would be missing from the saved DataSet.
            bindingSourceTemplates.EndEdit();
            _emailTemplates.SaveEmailTemplates(_dsTemplates);
        }
        #endregion
    }
}
