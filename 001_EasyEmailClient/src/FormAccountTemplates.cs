/*
 * Lists account setup templates by name in a tree, shows the chosen one's settings read-only, and
 * hands its DataRow back to the caller. The constructor fills the authentication combo box and
 * calls BindData, which reloads the template store and adds one node per named row, with the row
 * kept in the node's Tag. Selecting a node shows that row through LoadTemplate. The Apply button
 * or a double-click copies the selected node's row into SelectedTemplate. Ctrl+L imports an XML
 * template file, saves the table and rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using LumiSoft.Net.POP3.Client;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.IMAP;

using EasyEmailClient.Properties;

namespace EasyEmailClient
{
    public partial class FormAccountTemplates : Form
    {
        /// <summary>
        /// Stays null until ApplyTemplate finds a selected node; the caller reads it through
        /// SelectedTemplate after the dialog closes.
        /// </summary>
        private DataRow _selectedTemplate = null;
        private C_Templates templates = new C_Templates("AccountTemplates");
        /// <summary>
        /// Only read and written through SelectedDomain; nothing in this class uses it.
        /// </summary>
        private string _selectedDomain = string.Empty;

        public FormAccountTemplates()
        {
            InitializeComponent();

            // Create authentication combobox datasorce.
            Dictionary<string, string> authenticationMethods = new Dictionary<string, string>();
            // Keys are display texts and values are codes, so the three resource strings must
            // differ, since Add throws on a duplicate key.
            authenticationMethods.Add(Resources.AuthenticationMethodText, "TEXT");
            authenticationMethods.Add(Resources.AuthenticationMethodPassword, "USERPASS");
            authenticationMethods.Add(Resources.AuthenticationMethodApop, "APOP");

            // A BindingSource over the dictionary yields KeyValuePair items, hence the "Key"
            // display member and the "Value" value member.
            BindingSource bindingSource = new BindingSource(authenticationMethods, null);
            comboBoxAuthenticationMethod.DataSource = bindingSource;
            comboBoxAuthenticationMethod.DisplayMember = "Key";
            comboBoxAuthenticationMethod.ValueMember = "Value";
            comboBoxAuthenticationMethod.SelectedIndex = 0;
            // Runs after InitializeComponent because it fills treeViewTemplates.
            this.BindData();
        }

        /// <summary>
        /// Binds templates in tree view.
        /// </summary>
        private void BindData()
        {
            try
            {
                // Load account setup templates.
                this.treeViewTemplates.Nodes.Clear();

                // Load selected templates.
                templates.LoadTemplates();

                // A null table after loading leaves the tree empty.
                if (templates.TabTemplates != null)
                {
                    // Sort tamplates by column Name
                    templates.TabTemplates.DefaultView.Sort = "Name";
                    
                    TreeNode templateNode;
                    foreach (DataRowView row in templates.TabTemplates.DefaultView)
                    {
                        // Rows without a Name get no node and so can never be shown or selected.
                        if (row["Name"] != DBNull.Value)
                        {
                            templateNode = new TreeNode();
                            templateNode.Text = row["Name"].ToString();
                            // The underlying DataRow is stored, not the DataRowView, so
                            // LoadTemplate and ApplyTemplate can cast the Tag with "as DataRow".
                            templateNode.Tag = row.Row;
                            this.treeViewTemplates.Nodes.Add(templateNode);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Nodes added before a failure stay in the tree.
                C_Exception.ShowException(x);
            }
        }

        #region Properties ********************************************************

        public string SelectedDomain
        {
            get { return _selectedDomain; }
            set { _selectedDomain = value; }
        }    
        
        public DataRow SelectedTemplate
        {
            get { return _selectedTemplate;}
            set { _selectedTemplate = value;}
        }
        #endregion


        #region Events *************************************************************

        private void FormAccountTemplates_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Imports xml templates.
        /// </summary>
        private void FormAccountTemplates_KeyDown(object sender, KeyEventArgs e)
        {
            // ctrl + L keys.
            if (e.Control && e.KeyCode == Keys.L)
            {
                if (openFileDialogXmlTemplate.ShowDialog() == DialogResult.OK)
                {
                    // Import templates.
                    if (templates.LoadXmlTemplates(this.openFileDialogXmlTemplate.FileName) == null)
                    {
                        try
                        {
                            templates.SaveTemplates(templates.TabTemplates);
                            this.BindData();
                        }
                        catch (Exception x)
                        {
                            C_Exception.ShowException(x);
                        }
                    }
                }
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            ApplyTemplate();
        }

        /// <summary>
        /// Applies account template.
        /// </summary>
        private void ApplyTemplate()
        {
            // Check that template is selected
            if (this.treeViewTemplates.SelectedNode != null)
            {
                // Gives null if the Tag is not a DataRow.
                this.SelectedTemplate = this.treeViewTemplates.SelectedNode.Tag as DataRow;
            }
            else
            {
                // SelectedTemplate keeps whatever value it had before.
                MessageBox.Show(Resources.NoAccountTemplate);
            }
        }

        private void treeViewTemplates_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Show template data.
            DataRow templateRow = e.Node.Tag as DataRow;
            this.LoadTemplate(templateRow);
        }

        private void LoadTemplate(DataRow row)
        {
            this.textBoxTemplateName.Text = C_Functions.GetFieldValueString(row,"Name");
            this.textBoxDescription.Text = C_Functions.GetFieldValueString(row, "Description");

            // Incoming.
            this.labelServerType.Text = C_Functions.GetFieldValueString(row,"IncomingServerType");
            this.labelIncomingServer.Text = C_Functions.GetFieldValueString(row, "IncomingServer");
            this.labelIncomingPort.Text =C_Functions.GetFieldValueString(row, "IncomingPort");
            // Checked only when the stored text equals "True" exactly, so "true" or "1" leave the
            // box unchecked; the same holds for the outgoing flags below.
            this.checkBoxIncomingSsl.Checked = C_Functions.GetFieldValueString(row, "IncomingSSL") == bool.TrueString;
            
            // Outgoing.
            this.labelOutgoingServer.Text = C_Functions.GetFieldValueString(row, "OutgoingServer");
            this.labelOutgoingPort.Text = C_Functions.GetFieldValueString(row, "OutgoingPort");
            this.checkBoxOutgoingSsl.Checked = C_Functions.GetFieldValueString(row, "OutgoingSSL") == bool.TrueString;

            this.checkBoxOutgoingAuthentication.Checked = C_Functions.GetFieldValueString(row, "OutgoingAuthentication") == bool.TrueString;
            this.labelOutgoingLoginName.Text = C_Functions.GetFieldValueString(row, "OutgoingLoginName");
            this.labelOutgoingPassword.Text = C_Functions.GetFieldValueString(row, "OutgoingPassword");

            try
            {
                // Enum.Parse is case-sensitive here, and an empty or unknown name throws, which
                // sends control to the fallback below.
                C_Email.AuthenticationMethod authenticationMethod = (C_Email.AuthenticationMethod)Enum.Parse(typeof(C_Email.AuthenticationMethod), C_Functions.GetFieldValueString(row, "AuthenticationMethod"));
                Global_Fun.FindByValue(comboBoxAuthenticationMethod, authenticationMethod);
            }
            catch
            {
                // Falls back to the TEXT method whenever the stored method cannot be parsed or
                // found.
                comboBoxAuthenticationMethod.SelectedValue = C_Email.AuthenticationMethod.TEXT;
            }
        }

        private void checkBoxIncomingSsl_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void treeViewTemplates_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.ApplyTemplate();
            // Closes with OK even when ApplyTemplate found no selected node, so the caller then
            // sees the earlier SelectedTemplate value.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion
    }
}
