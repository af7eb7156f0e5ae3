using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using EasyEmailClassLibrary;

namespace EasyEmailClient
{
    /// <summary>
    /// Edits one message filter of an account: its name, conditions (C_FilterBuilder), the folder
    /// it applies to, its action and the target folder.
    /// </summary>
    public partial class FormFilterEditor : Form
    {
        private readonly C_Account _account;

        /// <summary>
        /// Fills the condition lists and both folder combos with the account's folders.
        /// </summary>
        public FormFilterEditor(C_Account account)
        {
            InitializeComponent();
            _account = account;
            c_FilterBuilder.EmptyConditionName = Properties.Resources.ConditionEmpty;
            c_FilterBuilder.Fields = CreateFields();
            c_FilterBuilder.Conditions = CreateConditions();

            SortedList actions = new SortedList();
            actions.Add(Properties.Resources.CommandMoveToFolder, C_Filter.TMessageCommand.MoveToFolder.ToString());
            actions.Add(Properties.Resources.CommandCopyToFolder, C_Filter.TMessageCommand.CopyToFolder.ToString());
            comboBoxFilterAction.DataSource = new BindingSource(actions, null);
            comboBoxFilterAction.DisplayMember = "Key";
            comboBoxFilterAction.ValueMember = "Value";

            C_FirebirdLite sqLite = new C_FirebirdLite(C_Data.ConnectionString);
            DataTable folders = new C_Messages().GetFolders(sqLite.Connection, account, null);
            sqLite.CloseConnection();
            if (folders != null)
            {
                BindFolders(comboBoxFoldersApply, folders);
                BindFolders(comboBoxFolders, folders);
            }
        }

        /// <summary>
        /// The account whose folders and messages the filter works on.
        /// </summary>
        public C_Account Account
        {
            get { return _account; }
        }

        #region Methods
        /// <summary>
        /// Message fields a condition can test: caption and T_MESSAGES column.
        /// </summary>
        public static SortedList CreateFields()
        {
            SortedList fields = new SortedList();
            fields.Add(Properties.Resources.FieldTitleEmailFrom, "EmailFrom");
            fields.Add(Properties.Resources.FieldTitleEmailTo, "EmailTo");
            fields.Add(Properties.Resources.FieldTitleEmailSubject, "SubjectSearch");
            fields.Add(Properties.Resources.FieldTitleEmailBody, "BodySearch");
            fields.Add(Properties.Resources.FieldTitleEmailAttachmens, "AttachmentsText");
            return fields;
        }

        /// <summary>
        /// Conditions: caption and SQL format, {0} = column, {1} = value.
        /// </summary>
        public static SortedList CreateConditions()
        {
            SortedList conditions = new SortedList();
            conditions.Add(Properties.Resources.ConditionContains, "{0} LIKE '%{1}%'");
            conditions.Add(Properties.Resources.ConditionStarting, "{0} STARTING WITH '{1}'");
            conditions.Add(Properties.Resources.ConditionEnding, "{0} LIKE '%{1}'");
            conditions.Add(Properties.Resources.ConditionEqual, "{0} = '{1}'");
            conditions.Add(Properties.Resources.ConditionEmpty, "({0} IS NULL OR {0} = '')");
            return conditions;
        }

        /// <summary>
        /// Shows the editor for a Filters row and, on OK, writes account, folders, action, name and
        /// the conditions (XML as Base64 of UTF-16) back into the row.
        /// </summary>
        public bool EditRow(DataRow row)
        {
            string xmlFilter = C_Functions.GetFieldValueString(row, "FilterField");
            c_FilterBuilder.XmlString = xmlFilter == null ? null : Encoding.Unicode.GetString(Convert.FromBase64String(xmlFilter));
            textBoxFilterName.Text = C_Functions.GetFieldValueString(row, "FilterName");
            SelectFolder(comboBoxFoldersApply, C_Functions.GetFieldValueString(row, "FolderId"));
            SelectFolder(comboBoxFolders, C_Functions.GetFieldValueString(row, "FilterFolderId"));
            Global_Fun.FindByValue(comboBoxFilterAction, C_Functions.GetFieldValueString(row, "FilterAction"));
            if (ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            row.BeginEdit();
            row["ServerIncoming"] = _account.EmailDomain;
            row["LoginName"] = C_Messages.GetLoginName(_account.LoginNameToLower);
            row["FolderId"] = comboBoxFoldersApply.SelectedValue ?? DBNull.Value;
            row["FilterFolderId"] = comboBoxFolders.SelectedValue ?? DBNull.Value;
            row["FilterAction"] = comboBoxFilterAction.SelectedValue ?? DBNull.Value;
            C_FilterRow first = c_FilterBuilder.C_FilterRowFirst;
            row["FilterName"] = !String.IsNullOrEmpty(textBoxFilterName.Text) ? textBoxFilterName.Text
                : first.comboBoxFields.Text + " " + first.comboBoxCondition.Text + " " + first.textBoxValue.Text;
            row["FilterField"] = Convert.ToBase64String(Encoding.Unicode.GetBytes(c_FilterBuilder.XmlString));
            row.EndEdit();
            return true;
        }

        /// <summary>
        /// Each combo gets its own view, so choosing in one does not move the other.
        /// </summary>
        private static void BindFolders(ComboBox comboBox, DataTable folders)
        {
            comboBox.DataSource = new DataView(folders);
            comboBox.DisplayMember = "FullPathFriendly";
            comboBox.ValueMember = "FolderId";
        }

        /// <summary>
        /// Selects the folder whose FolderId reads as folderId, or nothing.
        /// </summary>
        private static void SelectFolder(ComboBox comboBox, string folderId)
        {
            comboBox.SelectedIndex = -1;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (Convert.ToString(((DataRowView)comboBox.Items[i])["FolderId"]) == folderId)
                {
                    comboBox.SelectedIndex = i;
                }
            }
        }
        #endregion
    }
}
