/*
 * Collects a new mail account in a three-page wizard. The first page takes the address and
 * password, the second holds the server settings, and reaching the finish page builds a C_Account
 * from the controls, adds it to Program.FormSettings.Accounts and saves it. Moving from the first
 * page to the second runs CheckDomainAuto. It fills the server fields from an autoconfig lookup or
 * from AccountTemplates rows, then tries host and login combinations until one connects. Each try
 * goes through TestConnection, which snapshots the controls into an account and polls a
 * BackgroundWorker from the UI thread while pumping messages. The shared gotoFinish field carries
 * success between these methods, and the Account property holds outgoing login data that
 * CreateAccount copies into each snapshot.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Mail;
using System.Data;
using System.ComponentModel;

namespace EasyEmailClient
{
  public partial class FormNewAccountWizard : FormWizardTemplate
  {
    #region FormNewAccountWizard
    /// <summary>
    /// Holds the outgoing authentication settings written by SetIncomingEmailTemplate, SetTemplate
    /// and the outgoing dialog; CreateAccount copies those fields into every account it builds.
    /// </summary>
    private C_Account _account = new C_Account();
    /// <summary>
    /// Source of the AccountTemplates rows. Its TabTemplates table may be null, and several methods
    /// take that null to mean: test only the current field values.
    /// </summary>
    private C_Templates template = new C_Templates("AccountTemplates");
    #endregion

    #region Account
    /// <summary>
    /// Gets Account for the Settings
    /// </summary>
    public C_Account Account
    {
      get { return _account; }
      set { _account = value; }
    }
    #endregion

    #region FormNewAccountWizard
    /// <summary>
    /// Form initialization
    /// </summary>
    public FormNewAccountWizard()
    {
      InitializeComponent();

      try
      {
        // Templates are requested before any control is filled. An exception here skips the rest
        // of this try block, including the combo box bindings, and is shown to the user.
        template.LoadFromWeb();


        EnableNext = false;
        c_TabControlWizard.SelectedIndex = 0;
        c_TabControlWizard.EnableTabCaptions = true;

        // The authentication combo box shows the localized resource text (Key) and stores the
        // method name (Value). CreateAccount parses that Value into C_Email.AuthenticationMethod,
        // and SetIncomingEmailTemplate selects entries by the same Value strings.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(Properties.Resources.AuthenticationMethodText, "TEXT");
        dict.Add(Properties.Resources.AuthenticationMethodPassword, "USERPASS");
        dict.Add(Properties.Resources.AuthenticationMethodApop, "APOP");
        System.Windows.Forms.BindingSource _Source = new System.Windows.Forms.BindingSource(dict, null);
        comboBoxAuthenticationMethod.DataSource = _Source;
        comboBoxAuthenticationMethod.DisplayMember = "Key";
        comboBoxAuthenticationMethod.ValueMember = "Value";
        comboBoxAuthenticationMethod.SelectedIndex = 0;

        // CheckDomainAuto and CreateAccount parse the selected item text as a C_Email.AccountType
        // name, so the item texts must match enum names.
        comboBoxServerTypeIncoming.SelectedIndex = 0;



        // Address suggestions are optional: any failure in getting or adding the list is ignored,
        // so the wizard still opens.
        try
        {
          string[] unreadMailList = C_EasyEmailFun.GetUnreadEmailsList();
          System.Windows.Forms.AutoCompleteStringCollection dataCollection = new System.Windows.Forms.AutoCompleteStringCollection();
          dataCollection.AddRange(unreadMailList);
          textBoxEmail.AutoCompleteCustomSource = dataCollection;
        }
        catch { }
      }
      catch (Exception ex)
      {
        C_Exception.ShowException(ex);
      }
      // Starting on the first page lets the Selecting handler recognize the first Next click as
      // leaving the address page.
      _lastTabPage = tabPage1;
    }
    #endregion

    #region FormNewAccountWizard_OnButtonFinishClick
    /// <summary>
    /// Finish was clicked
    /// </summary>
    private void FormNewAccountWizard_OnButtonFinishClick(object sender, EventArgs e)
    {
      // OK tells the caller the wizard finished; the account itself was already added and saved
      // when the finish page was shown.
      DialogResult = DialogResult.OK;
      Close();

    }
    #endregion

    #region c_TabControlWizard_SelectedIndexChanged
    /// <summary>
    /// The selection was changed
    /// </summary>
    private void c_TabControlWizard_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    #endregion

    /// <summary>
    /// Set to true through TestConnection when a test both connects and authenticates.
    /// CheckDomainAuto, TryFindIncomingServer and LoadEmailTemplate all pass this same field by
    /// ref, so each step of one detection run sees the earlier result.
    /// </summary>
    private bool gotoFinish = false;
    /// <summary>
    /// The page shown before the current selection change, updated at the end of each Selected
    /// event.
    /// </summary>
    private System.Windows.Forms.TabPage _lastTabPage;
    /// <summary>
    /// The account saved on the first visit to the finish page; it keeps Back followed by Next from
    /// adding the same account a second time.
    /// </summary>
    private C_Account _addedAccount = null;

    #region c_TabControlWizard_Selecting
    /// <summary>
    /// Runs before the tab switch. Only the move from the address page to the server page starts
    /// detection, and only when Next was enabled, which on that page means an address was typed.
    /// Detection finishes before the switch, so the server page opens with the detected fields
    /// already filled.
    /// </summary>
    private void c_TabControlWizard_Selecting(object sender, TabControlCancelEventArgs e)
    {
      //Check email domain
      if (_lastTabPage == tabPage1)
      {
        gotoFinish = false;
        if (e.TabPage == tabPage2)
        {
          if (buttonNext.Enabled)
          {
            gotoFinish = CheckDomainAuto();
          }
        }
      }
    }
    #endregion
    #region c_TabControlWizard_Selected
    /// <summary>
    /// The selection was changed
    /// </summary>
    private void c_TabControlWizard_Selected(object sender, TabControlEventArgs e)
    {

      // Next is re-evaluated for the newly shown page, because each page requires different
      // fields.
      CheckEnableNext();

      System.Windows.Forms.TabPage currentPage = c_TabControlWizard.SelectedTab;
      System.Windows.Forms.TabPage page2 = tabPage2;

      if (c_TabControlWizard.SelectedTab == tabPageFinish)
      {
        // On a later visit to the finish page the saved account is reused, so the controls are
        // read only on the first visit.
        C_Account account = _addedAccount ?? CreateAccount();
        if (_addedAccount == null)
        {
          _addedAccount = account;
          // The account is added, then saved, then the account list is refreshed, so the list
          // shows what was saved.
          Program.FormSettings.Accounts.Add(account);
          Program.FormSettings.Accounts.SaveAccounts();
          Program.FormSettings.Accounts.ShowAccounts();
        }

        try
        {
          // Formats the label as display name plus address; if MailAddress rejects either one, the
          // raw address is shown instead.
          MailAddress mailAddress = new MailAddress(account.EmailAddress, textBoxDisplayName.Text);
          labelEmailAdded.Text = mailAddress.ToString();
        }
        catch
        {
          labelEmailAdded.Text = account.EmailAddress;
        }

      }

      _lastTabPage = c_TabControlWizard.SelectedTab;
    }
    #endregion

    #region CheckDomainAuto
    /// <summary>
    /// Checks what Mail server to use
    /// </summary>
    private bool CheckDomainAuto()
    {
      //start with empty gotoFinish 
      //in this function we test multile servers 
      //this will set gotoFinish=true when a server accepts the connection
      gotoFinish = false;


      // Detection runs on the UI thread. The wait form and the DoEvents calls keep the window
      // responsive and let its Cancel button set formWait.Cancel, which every loop below checks.
      Cursor = System.Windows.Forms.Cursors.WaitCursor;
      string defaultIncomingServer = string.Empty;
      bool isDefaultIncomingServer = false;

      //Get emaildomain 
      string emailDomain = C_Email.GetEmailDomain(textBoxEmail.Text);


      // Created for each run and disposed in the finally block; TestConnection and
      // TryFindIncomingServer read its Cancel flag.
      formWait = new FormWait();
      try
      {
        formWait.labelMessage.Text = Properties.Resources.TryConnect;
        formWait.buttonCancel.Visible = true;
        formWait.progressBar.Visible = true;
        try
        {
          formWait.labelSubtitle.Text = String.Format(Properties.Resources.AutoDetectText, textBoxEmail.Text);
        }
        catch { }
        formWait.TopMost = true; formWait.Show(this); formWait.TopMost = false;
        System.Windows.Forms.Application.DoEvents();

        // Fallback incoming host for when no server is found, e.g. mail.example.com when the
        // domain is example.com.
        defaultIncomingServer = "mail." + emailDomain;
        //Check Server settings
        if (_firstTime == true)
        {
          //Test the current incoming server 
          textBoxServerIncoming.Text = defaultIncomingServer;

          // On the first run the autoconfig lookup and its test connections happen here. A
          // successful test sets gotoFinish, which then skips the guessing loop below.
          LoadEmailTemplate(textBoxEmail.Text, null);

          // If the lookup left a host field empty, it is filled with the mail. host so Next can be
          // enabled on the server page.
          if (string.IsNullOrEmpty(textBoxServerIncoming.Text))
          {
            textBoxServerIncoming.Text = defaultIncomingServer;
          }

          if (string.IsNullOrEmpty(textBoxServerOutgoing.Text))
          {
            textBoxServerOutgoing.Text = defaultIncomingServer;
          }

        }



        //Get LoginName
        if (string.IsNullOrEmpty(textBoxLoginName.Text))
        {
          // The login name defaults to the part of the address before the at sign; an address
          // MailAddress cannot parse is used whole.
          MailAddress mailAddress = null;
          try
          {
            mailAddress = new MailAddress(textBoxEmail.Text);
            textBoxLoginName.Text = mailAddress.User;
          }
          catch
          {
            textBoxLoginName.Text = textBoxEmail.Text;
          }
        }

        //Get incomingServerList
        string[] incomingServerList = null;
        // Candidate incoming hosts, tried in this order by TryFindIncomingServer and also offered
        // as autocomplete suggestions.
        incomingServerList = new string[] { 
            "mail." + emailDomain,
            "imap." + emailDomain,
            "pop3." + emailDomain,
            "pop." + emailDomain
          };

        //Set it as sources for autotext
        System.Windows.Forms.AutoCompleteStringCollection dataCollectionInComingServerAuto = new System.Windows.Forms.AutoCompleteStringCollection();
        dataCollectionInComingServerAuto.AddRange(incomingServerList);
        textBoxServerIncoming.AutoCompleteCustomSource = dataCollectionInComingServerAuto;

        string[] outgoingServerList = new string[] { 
            "mail." + emailDomain,
            "smtp." + emailDomain,
            "imap." + emailDomain
        };

        //Set it as sources for autotext
        System.Windows.Forms.AutoCompleteStringCollection dataCollectionOutgoingServerAuto = new System.Windows.Forms.AutoCompleteStringCollection();
        dataCollectionOutgoingServerAuto.AddRange(outgoingServerList);
        textBoxServerOutgoing.AutoCompleteCustomSource = dataCollectionOutgoingServerAuto;

        //Get LoginNames to try 
        string emailAddress = textBoxEmail.Text;
        string emailName = textBoxEmail.Text;
        if (emailName.EndsWith("@" + emailDomain, StringComparison.CurrentCultureIgnoreCase))
        {
          emailName = emailName.Substring(0, emailName.IndexOf("@" + emailDomain, StringComparison.CurrentCultureIgnoreCase));
        }
        emailAddress = emailName + "@" + emailDomain;
        string[] loginNames = { emailAddress, emailName };


        //Try connection - if it fails move onto next item 
        if ((checkBoxManualConfig.Checked == false) && (gotoFinish == false))
        {
          //Reset Incoming Server Value 
          textBoxServerIncoming.Text = defaultIncomingServer;

          // Parse throws if the selected text is not an AccountType name; the finally block still
          // closes the wait form.
          C_Email.AccountType accountType = (C_Email.AccountType)Enum.Parse(typeof(C_Email.AccountType), comboBoxServerTypeIncoming.SelectedItem.ToString());

          // Updates gotoFinish, defaultIncomingServer and isDefaultIncomingServer through ref.
          // defaultIncomingServer becomes the first host whose test account reports IsConnected.
          TryFindIncomingServer(   accountType                    ,ref gotoFinish,ref defaultIncomingServer,ref isDefaultIncomingServer,emailDomain,incomingServerList,loginNames);


          // Nothing connected: the first template row is loaded back, empty host fields get
          // fallbacks, and the user is warned unless they cancelled.
          if ((template.TabTemplates != null) && (gotoFinish == false))
          {
            SetTemplate(0);

            //No server found - ask the user to enter it 
            if (string.IsNullOrEmpty(textBoxServerIncoming.Text))
            {
              textBoxServerIncoming.Text = defaultIncomingServer;
            }

            if (string.IsNullOrEmpty(textBoxServerOutgoing.Text))
            {
              textBoxServerOutgoing.Text = textBoxServerIncoming.Text;
            }

            if (formWait.Cancel == false)
            {
              formWait.Close();
              MessageBox.Show(this, Properties.Resources.ServerNotFound, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
        }
        else
        {
          if ((_firstTime == true) && (gotoFinish == false))
          {
            LoadEmailTemplate(textBoxEmail.Text, null);
          }
        }

        // Later runs skip the first-time template load.
        _firstTime = false;

        // Ticking manual configuration makes any later return to the server page skip automatic
        // detection, so edits made there by hand are kept.
        checkBoxManualConfig.Checked = true;
      }//End try main
      finally
      {
        // This condition can hold only when the try body stopped before the manual box was ticked,
        // that is, on an exception; the host fields then fall back to the mail. and smtp. names.
        if ((checkBoxManualConfig.Checked == false) && (gotoFinish == false))
        {
          textBoxServerIncoming.Text = defaultIncomingServer;

          if (string.IsNullOrEmpty(textBoxServerOutgoing.Text))
          {
            textBoxServerOutgoing.Text = "smtp." + emailDomain;
          }
        }

        // Closes and disposes the wait form on every exit path, including exceptions, and restores
        // the cursor.
        formWait.Close();
        formWait.Dispose();
        Cursor = System.Windows.Forms.Cursors.Default;
      }
      // True when a test connection succeeded; Selecting stores this in the same field.
      return gotoFinish;
    }
    #endregion

    /// <summary>
    /// Tries every candidate host with every login name and every template row, until one test
    /// succeeds or the user cancels. With 4 hosts, 2 names and 3 rows that is up to 24 tests, minus
    /// those skipped for a mismatched type, each bounded by the timeout in TestConnection.
    /// </summary>
    private void TryFindIncomingServer(C_Email.AccountType accountType,ref bool gotoFinish, ref string defaultIncomingServer, ref bool isDefaultIncomingServer, string emailDomain, string[] incomingServerList,string[] loginNames)
    {
      //Set servertype 
      comboBoxServerTypeIncoming.SelectedItem = accountType.ToString();

      //Get templates for the email domain
      LoadEmailTemplate(textBoxEmail.Text, null);

      // Without template rows there is nothing to combine, so only the current field values are
      // tested, once.
      if (template.TabTemplates == null)
      {
        TestConnection(ref gotoFinish);
        return;
      }
      
      
      
      

      // If the lookup above already succeeded, the login loop breaks at once and the outer check
      // then leaves, so the autoconfig values stay in the fields.
      foreach (string serverAddress in incomingServerList)
      {
        if (formWait.Cancel == true)
        {
          break;
        }
        foreach (string loginName in loginNames)
        {
          if (gotoFinish == true)
          {
            break;
          }
          if (formWait.Cancel == true)
          {
            break;
          }

          textBoxServerIncoming.Text = serverAddress;
          // A mail. outgoing host is set first; SetTemplate overwrites it from each row when one
          // exists.
          textBoxServerOutgoing.Text = "mail." + emailDomain;
          if (template.TabTemplates != null)
          {
            // Reloads the rows for the email domain with no server-type filter, which also applies
            // row 0.
            LoadTemplate(emailDomain, null);
            for (int templateIndex = 0; templateIndex < template.TabTemplates.Rows.Count; templateIndex++)
            {
              SetTemplate(templateIndex);

              //Set some of the Server settings 
              textBoxServerIncoming.Text = serverAddress;
              if (string.IsNullOrEmpty(textBoxServerOutgoing.Text))
              {
                textBoxServerOutgoing.Text = textBoxServerIncoming.Text;
              }
              textBoxLoginName.Text = loginName;
              //Test connection

              if ((accountType == C_Email.AccountType.POP3) && (textBoxServerIncoming.Text.StartsWith("imap.", StringComparison.CurrentCultureIgnoreCase) == true))
              {
              }
              else if ((accountType == C_Email.AccountType.IMAP) && (textBoxServerIncoming.Text.StartsWith("pop.", StringComparison.CurrentCultureIgnoreCase) == true))
              {
              }
              else
              {
                // Reached only when the host prefix does not contradict the type: a POP3 search
                // skips imap. hosts and an IMAP search skips pop. hosts.
                C_Account testAccount = TestConnection(ref gotoFinish);

                if ((isDefaultIncomingServer == false) && (testAccount.IsConnected == true))
                {
                  isDefaultIncomingServer = true;
                  defaultIncomingServer = textBoxServerIncoming.Text;
                }

                if (gotoFinish == true)
                {
                  // Leaves only the template loop; the login and host loops check gotoFinish
                  // themselves and stop next.
                  break;
                }
                if (formWait.Cancel == true)
                {
                  break;
                }

                // Pumps messages between tests so the wait form stays responsive.
                System.Windows.Forms.Application.DoEvents();
              }
            }
          }
        }
        if (gotoFinish == true)
        {
          break;
        }
      }

      if (gotoFinish == false)
      {
        // After a failed search the field shows the first host that reported a connection, or the
        // mail. fallback.
        textBoxServerIncoming.Text = defaultIncomingServer;
      }
    }

    #region TestConnection

    /// <summary>
    /// Builds a replacement worker with the same handlers and cancellation support as the
    /// designer-created one.
    /// </summary>
    private BackgroundWorker CreateNewBacgroudWorker()
    {
      BackgroundWorker bw = new BackgroundWorker();
      bw.WorkerSupportsCancellation = true;
      bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerTestConnection_RunWorkerCompleted);
      bw.DoWork += new DoWorkEventHandler(backgroundWorkerTestConnection_DoWork);
      return bw;
    }

    /// <summary>
    /// Runs one connection test on the current field values and waits for it on the UI thread. It
    /// returns the snapshot account it tested. gotoFinish is set only when the worker finished
    /// without cancellation; on a timeout or a cancel it keeps its previous value.
    /// </summary>
    private C_Account TestConnection(ref bool gotoFinish)
    {

      C_Account account = CreateAccount();
      _testException = null;
      testConnectionResult = null;
      //Just run this in the background and time-out
      if (backgroundWorkerTestConnection.IsBusy == true)
      {
        // A worker still running an abandoned test is asked to cancel and is replaced, so the new
        // test does not wait for it.
        backgroundWorkerTestConnection.CancelAsync();
        backgroundWorkerTestConnection = null;
        backgroundWorkerTestConnection = CreateNewBacgroudWorker();
      }

      if (backgroundWorkerTestConnection.IsBusy == false)
      {
        // Start time for the timeout check below.
        DateTime max = DateTime.Now;
        backgroundWorkerTestConnection.RunWorkerAsync(account);
        // Polls every 100 ms while pumping messages, which also lets RunWorkerCompleted run on the
        // UI thread and set testConnectionResult.
        while ((backgroundWorkerTestConnection.IsBusy == true) & (formWait.Cancel == false))
        {
          System.Threading.Thread.Sleep(100);
          System.Windows.Forms.Application.DoEvents();

          if ((formWait.Cancel == true) && (backgroundWorkerTestConnection.CancellationPending == false))
          {
            // A Cancel click on the wait form is passed to the worker once. CancelAsync only sets
            // CancellationPending, which DoWork reads after its test returns.
            backgroundWorkerTestConnection.CancelAsync();
          }

          // Gives up after 8 seconds: a start 9 seconds ago is earlier than now minus 8 seconds,
          // so the loop ends. The worker itself keeps running.
          if (max < DateTime.Now.AddSeconds(-8))
          {
            backgroundWorkerTestConnection.CancelAsync();
            break;
          }
        }

        // After a cancel or a timeout it waits 2 more seconds before reading the result.
        if ((formWait.Cancel == true) | (backgroundWorkerTestConnection.CancellationPending == true))
        {
          System.Threading.Thread.Sleep(2000);
        }

        // testConnectionResult is reset at the start of each test, so only a result set by the
        // current test is read here.
        if ((testConnectionResult != null) && (testConnectionResult.Cancel == false))
        {
          _testException = testConnectionResult.Account.TestConnectionException;
          gotoFinish = testConnectionResult.IsConnected;
        }
      }
      else
      {
        MessageBox.Show(this, Properties.Resources.ConnectionBusy);
      }
      // The snapshot is returned even when the test timed out, so callers can inspect it.
      return account;

    }

    FormWait formWait;

    /// <summary>
    /// Carries a worker's outcome back to the UI thread: the tested account, whether it connected
    /// and authenticated, and whether cancellation was pending when the test ended.
    /// </summary>
    private class TestConnectionResult
    {
      private bool _isConnected;
      private C_Account _account;
      private bool _cancel;


      public TestConnectionResult(C_Account account, bool isConnected)
      {
        _account = account;
        _isConnected = isConnected;
      }
      public bool IsConnected
      {
        get { return _isConnected; }
        set { _isConnected = value; }
      }
      public C_Account Account
      {
        get { return _account; }
      }
      public bool Cancel
      {
        get { return _cancel; }
        set { _cancel = value; }
      }

    }


    /// <summary>
    /// Written only by RunWorkerCompleted for runs that were not cancelled, and read by
    /// TestConnection after its wait loop.
    /// </summary>
    private TestConnectionResult testConnectionResult = null;

    /// <summary>
    /// Runs on a worker thread and uses only the account snapshot passed as the argument, not the
    /// form's controls. Cancellation is checked after the test, so a cancelled test still runs to
    /// its end; setting e.Cancel makes RunWorkerCompleted see Cancelled.
    /// </summary>
    private void backgroundWorkerTestConnection_DoWork(object sender, DoWorkEventArgs e)
    {
      bool isConnected = TestConnectionAsyn(e.Argument as C_Account);
      TestConnectionResult tr = new TestConnectionResult(e.Argument as C_Account, isConnected);
      e.Result = tr;
      BackgroundWorker bw = sender as BackgroundWorker;
      tr.Cancel = bw.CancellationPending;
      e.Cancel = bw.CancellationPending;
    }

    

    /// <summary>
    /// Runs on the UI thread. Cancelled results are dropped, so a test cancelled by the wait form
    /// or the timeout does not set gotoFinish.
    /// </summary>
    private void backgroundWorkerTestConnection_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Cancelled == false)
      {
        testConnectionResult = e.Result as TestConnectionResult;
      }
    }


    /// <summary>
    /// Counts a test as successful only when the client is both connected and authenticated. Any
    /// exception is stored on the account, where TestConnection picks it up. Account types other
    /// than IMAP and POP3 return false.
    /// </summary>
    private bool TestConnectionAsyn(C_Account account)
    {
      bool isConnected = false;

      C_Email email = new C_Email();

      account.TestConnectionException = null;

      switch (account.ServerTypeIncoming)
      {
        case C_Email.AccountType.IMAP:
          try
          {
            LumiSoft.Net.IMAP.Client.IMAP_Client client = email.ConnectClientIMAP(account, false);
            if ((client.IsConnected == true) && (client.IsAuthenticated == true))
            {
              isConnected = true;
            }
            client.Disconnect();
          }
          catch (Exception ex)
          {
            account.TestConnectionException = ex;
          }
          break;
        case C_Email.AccountType.POP3:
          try
          {
            LumiSoft.Net.POP3.Client.POP3_Client client = email.ConnectClientPOP3(account, false);
            if ((client.IsConnected == true) && (client.IsAuthenticated == true))
            {
              isConnected = true;
            }
            if (client.IsConnected == true)
            {
              client.Disconnect();
            }
          }
          catch (Exception ex)
          {
            account.TestConnectionException = ex;
          }
          break;



      }

      return isConnected;
    }

    #endregion

    #region CreateAccount
    /// <summary>
    /// Creates email account  based on fields in form
    /// </summary>
    /// <returns></returns>
    private C_Account CreateAccount()
    {
      // Builds a new account from the current controls on each call, so every test sees the fields
      // as they are at that moment.
      C_Account account = new C_Account();
      account.EmailAddress = textBoxEmail.Text;
      account.Password = textBoxPassword.Text;
      account.RememberPassword = checkBoxRememberPassword.Checked;
      account.UserName = textBoxDisplayName.Text;
      account.IsDefaultAccount = checkBoxDefaultAccount.Checked;
      try
      {
        // Falls back to POP3 if no server type is selected or the text is not an AccountType name.
        account.ServerTypeIncoming = (C_Email.AccountType)Enum.Parse(typeof(C_Email.AccountType), comboBoxServerTypeIncoming.SelectedItem as string);
      }
      catch
      {
        account.ServerTypeIncoming = C_Email.AccountType.POP3;
      }
      account.ServerIncoming = textBoxServerIncoming.Text;
      account.PortIncoming = C_Functions.StrToInt(textBoxPortIncoming.Text, 110);
      account.ServerOutgoing = textBoxServerOutgoing.Text;
      account.PortOutgoing = C_Functions.StrToInt(textBoxPortOutgoing.Text, 21);
      account.UseSslIncoming = checkBoxSslIncoming.Checked;
      account.UseSslOutgoing = checkBoxSslOutgoing.Checked;
      account.LoginName = textBoxLoginName.Text;
      try
      {
        // The selected item is a KeyValuePair from the binding set up in the constructor, and its
        // Value is the method name. A missing selection falls back to TEXT.
        account.AuthenticationMethod = (C_Email.AuthenticationMethod)Enum.Parse(typeof(C_Email.AuthenticationMethod), ((KeyValuePair<string, string>)comboBoxAuthenticationMethod.SelectedItem).Value);
      }
      catch
      {
        account.AuthenticationMethod = C_Email.AuthenticationMethod.TEXT;
      }
      account.AuthenticationOutgoing = checkBoxAuthenticationOutgoing.Checked;

      //Set the outgoing login name as last
      account.AutenticationTypeOutgoing = Account.AutenticationTypeOutgoing;
      account.RememberPasswordOutgoing = Account.RememberPasswordOutgoing;
      account.LoginNameOutgoing = Account.LoginNameOutgoing;
      account.PasswordOutgoing = Account.PasswordOutgoing;

      account.RowState = DataRowState.Added;

      return account;

    }
    #endregion

    #region buttonOutgoing_Click
    /// <summary>
    /// Hands the wizard's Account object to the outgoing dialog; whatever outgoing fields it holds
    /// afterwards are copied by CreateAccount into later tests and into the saved account.
    /// </summary>
    private void buttonOutgoing_Click(object sender, EventArgs e)
    {
      FormOutgoingAuth form = new FormOutgoingAuth();
      form.Account = Account;
      form.ShowDialog();
    }
    #endregion


    /// <summary>
    /// True until a detection run reaches its end, so the first-time template lookup happens once
    /// per wizard.
    /// </summary>
    private bool _firstTime = true;

    #region LoadEmailTemplate
    /// <summary>
    /// Fills the server fields for an address, preferring the autoconfig lookup. Each incoming
    /// server it returns is loaded and tested in turn, stopping at the first success; if none
    /// works, the first entry is restored. Only when the lookup returns no incoming servers or
    /// reports an exception are the AccountTemplates rows used instead.
    /// </summary>
    private void LoadEmailTemplate(string email,string serverType)
    {
      string emailDomain = null;
      //Get email domain for server lookup
      MailAddress mailAddress;

      try
      {
        // emailDomain stays null for an address MailAddress rejects; LoadTemplate then matches
        // only rows with a blank domain.
        mailAddress = new MailAddress(email);
        string emailName = mailAddress.Address;
        emailDomain = mailAddress.Host;
      }
      catch 
      {
        //stop will handle error in normal way
      }

      EasyEmailClassLibrary.C_EmailAutoconfig autoconfig = new EasyEmailClassLibrary.C_EmailAutoconfig();


      EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailSettings emailSettings = autoconfig.GetSettings(email);
      int fetchSettingIndex = 0;
      if ((emailSettings.IncomingServers.Count > 0) && (emailSettings.Exception == null))
      {
        bool found = false;
        foreach (EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer incoming in emailSettings.IncomingServers)
        {
          SetIncomingEmailTemplate(emailSettings, null,fetchSettingIndex);

          // Sets the gotoFinish field, so a success here is seen by the detection code that called
          // this method.
          TestConnection(ref gotoFinish);

          if (gotoFinish == true)
          {
            found = true;
            break;
          }

          fetchSettingIndex++;
        }


        if (found == false)
        {
          // None connected: the fields return to the first autoconfig entry.
          SetIncomingEmailTemplate(emailSettings, null,0);

          fetchSettingIndex = 0;
        }

        return;
      }

      


      //autConfig Failed try older lookup

      LoadTemplate(emailDomain,serverType);
    }
    #endregion

    #region SetIncomingEmailTemplate
    /// <summary>
    /// Copies one autoconfig incoming entry and its matching outgoing entry into the controls and
    /// the Account object. The index is clamped: with 3 incoming servers an index of 5 becomes 2,
    /// and with none it becomes 0 and the incoming part is skipped. Any exception, such as an empty
    /// outgoing list, is swallowed and leaves the fields partly set.
    /// </summary>
    public void SetIncomingEmailTemplate(EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailSettings settings,string serverType,int index=0)
    {
      try
      {

        if (index >= settings.IncomingServers.Count)
        {
          index = settings.IncomingServers.Count - 1;
        }
        if (index < 0)
        {
          index = 0;
        }

        if ((index >= 0) && (index < settings.IncomingServers.Count))
        {
          try
          {
            // ServerType is upper-cased to match the AccountType names used as item text; a
            // failure to set it is ignored.
            comboBoxServerTypeIncoming.Text = settings.IncomingServers[index].ServerType.ToString().ToUpper();
          }
          catch
          { }

          textBoxServerIncoming.Text = settings.IncomingServers[index].HostName;
          textBoxPortIncoming.Text = settings.IncomingServers[index].Port.ToString();
          // SSL and STARTTLS both tick the SSL box; plain and unknown socket types clear it.
          switch (settings.IncomingServers[index].SocketType)
          {
            case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TSocketType.Plain:
              checkBoxSslIncoming.Checked = false;
              break;
            case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TSocketType.SSL:
            case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TSocketType.STARTTLS:
              checkBoxSslIncoming.Checked = true;
              break;
            default:
              checkBoxSslIncoming.Checked = false;
              break;
          }

          // TEXT is set first, so authentication kinds not listed below keep that method.
          comboBoxAuthenticationMethod.SelectedValue = "TEXT";
          switch (settings.IncomingServers[index].Authentication)
          {
            case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Encrypted:
            case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Plain:
              comboBoxAuthenticationMethod.SelectedValue = "TEXT";
              break;
            case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Certificate:
              comboBoxAuthenticationMethod.SelectedValue = "USERPASS";
              break;
            case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.OAuth2:
              comboBoxAuthenticationMethod.SelectedValue = "APOP";
              break;
          }

          textBoxLoginName.Text = settings.IncomingServers[index].UserName;
          Account.Password = textBoxPassword.Text;

        }


        //Outgoing settings 
        int fetchSettingIndex = index;
        // The outgoing entry uses the same index, clamped to the last outgoing server, e.g. index
        // 2 with one outgoing server reads entry 0.
        if (fetchSettingIndex >= settings.OutgoingServers.Count)
        {
          fetchSettingIndex = settings.OutgoingServers.Count - 1;
        }

        textBoxServerOutgoing.Text = settings.OutgoingServers[fetchSettingIndex].HostName;
        textBoxPortOutgoing.Text = settings.OutgoingServers[fetchSettingIndex].Port.ToString();

        switch (settings.OutgoingServers[fetchSettingIndex].SocketType)
        {
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TSocketType.Plain:
            checkBoxSslOutgoing.Checked = false;
            break;
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TSocketType.SSL:
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TSocketType.STARTTLS:
            checkBoxSslOutgoing.Checked = true;
            break;
          default:
            checkBoxSslOutgoing.Checked = false;
            break;
        }

        // Outgoing authentication is reset before the switch, so kinds whose case sets nothing
        // leave authentication off and the outgoing login and password cleared.
        checkBoxAuthenticationOutgoing.Checked = false;
        Account.LoginNameOutgoing = null;
        Account.PasswordOutgoing = null;
        Account.AutenticationTypeOutgoing = C_Email.AutenticationTypeOutgoing.PASSWORD_INCOMING;
        Account.RememberPasswordOutgoing = false;
        switch (settings.OutgoingServers[fetchSettingIndex].Authentication)
        {
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Encrypted:
            checkBoxAuthenticationOutgoing.Checked = false;
            break;
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Plain:
            // Plain and certificate entries copy the outgoing login and the typed password into
            // Account, with different authentication types; CreateAccount later copies them into
            // each account.
            checkBoxAuthenticationOutgoing.Checked = true;
            Account.LoginNameOutgoing = settings.OutgoingServers[fetchSettingIndex].UserName;
            Account.PasswordOutgoing = textBoxPassword.Text;
            Account.AutenticationTypeOutgoing = C_Email.AutenticationTypeOutgoing.PASSWORD_OUTGOING;
            Account.RememberPasswordOutgoing = true;
            break;
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Certificate:
            checkBoxAuthenticationOutgoing.Checked = true;
            Account.LoginNameOutgoing = settings.OutgoingServers[fetchSettingIndex].UserName;
            Account.PasswordOutgoing = textBoxPassword.Text;
            Account.AutenticationTypeOutgoing = C_Email.AutenticationTypeOutgoing.PASSWORD_SPA;
            Account.RememberPasswordOutgoing = true;
            break;
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.OAuth2:
            checkBoxAuthenticationOutgoing.Checked = true;
            break;
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Spa:
            break;
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Kerberos:
            break;
          case EasyEmailClassLibrary.C_EmailAutoconfig.C_EmailServer.TAuthentication.Ntlm:
            break;
          default:
            checkBoxAuthenticationOutgoing.Checked = false;
            break;

        }
      }
      catch (Exception ex)
      {
        //prevent program from crashing if sometings not setup correctly
      }
    }
    #endregion
    #region LoadTemplate
    /// <summary>
    /// Loads rows for the domain plus rows with no domain, optionally limited to one incoming
    /// server type, ordered by PriorityIndex, then applies the first. Single quotes are doubled
    /// inside the literals, so a domain o'brien.com appears as o''brien.com in the query.
    /// </summary>
    private void LoadTemplate(string domain,string serverType)
    {
      //Load templates
      string extra = "WHERE (Domain='" + (domain ?? string.Empty).Replace("'", "''") + "' OR Domain is null OR Domain ='') ";
      if (string.IsNullOrEmpty(serverType) == false)
      {
        extra += " AND IncomingServerType = '" + serverType.Replace("'", "''") + "' ";
      }
      template.LoadTemplates("Select * FROM AccountTemplates " + extra + " ORDER BY PriorityIndex");
      SetTemplate(0);
    }
    #endregion
    #region SetTemplate
    /// <summary>
    /// Copies one template row into the controls and returns it. Returns null and changes nothing
    /// when there are no rows or the index is past the end.
    /// </summary>
    private DataRow SetTemplate(int rowIndex)
    {
      DataRow currentRow = null;

      if ((template.TabTemplates != null))
      {
        if ((template.TabTemplates.Rows.Count > 0) && (rowIndex < template.TabTemplates.Rows.Count))
        {
          currentRow = template.TabTemplates.Rows[rowIndex];

          textBoxServerIncoming.Text = C_Functions.GetFieldValueString(currentRow, "IncomingServer");
          textBoxPortIncoming.Text = C_Functions.GetFieldValueString(currentRow, "IncomingPort");
          // A boolean column counts as set only when its text equals bool.TrueString exactly, so
          // True ticks the box and true does not.
          checkBoxSslIncoming.Checked = C_Functions.GetFieldValueString(currentRow, "IncomingSsl") == bool.TrueString;

          textBoxServerOutgoing.Text = C_Functions.GetFieldValueString(currentRow, "OutgoingServer");
          textBoxPortOutgoing.Text = C_Functions.GetFieldValueString(currentRow, "OutgoingPort");
          checkBoxSslOutgoing.Checked = C_Functions.GetFieldValueString(currentRow, "OutgoingSsl") == bool.TrueString;

          checkBoxAuthenticationOutgoing.Checked = C_Functions.GetFieldValueString(currentRow, "OutgoingAuthentication") == bool.TrueString;

          string lName = C_Functions.GetFieldValueString(currentRow, "OutgoingLoginName");
          // Outgoing login and password are written to Account only when the row has them, so a
          // blank column keeps the previous value.
          if (string.IsNullOrEmpty(lName) == false) { Account.LoginNameOutgoing = lName.Trim(); }

          string passw = C_Functions.GetFieldValueString(currentRow, "OutgoingPassword");
          if (string.IsNullOrEmpty(passw) == false) { Account.PasswordOutgoing = passw.Trim(); }



          // FindString matches the first item that starts with the row's text, ignoring case; no
          // match leaves the selection as it was.
          int stringIndex = comboBoxServerTypeIncoming.FindString(C_Functions.GetFieldValueString(currentRow, "IncomingServerType"));
          if (stringIndex >= 0)
          {
            comboBoxServerTypeIncoming.SelectedIndex = stringIndex;
          }



        }
      }
      return currentRow;
    }
    #endregion
    #region CheckEnableNext
    /// <summary>
    /// Check if next should be enabled
    /// </summary>
    private void CheckEnableNext()
    {
      // Next on the address page needs only a non-empty address; on the server page it needs both
      // hosts and both ports. Other pages leave it unchanged.
      if (c_TabControlWizard.SelectedTab == tabPage1)
      {
        EnableNext = true;
        if (string.IsNullOrEmpty(textBoxEmail.Text)) { EnableNext = false; }
      }
      if (c_TabControlWizard.SelectedTab == tabPage2)
      {
        EnableNext = true;
        if (string.IsNullOrEmpty(textBoxServerIncoming.Text)) { EnableNext = false; }
        if (string.IsNullOrEmpty(textBoxServerOutgoing.Text)) { EnableNext = false; }
        if (string.IsNullOrEmpty(textBoxPortIncoming.Text)) { EnableNext = false; }
        if (string.IsNullOrEmpty(textBoxPortOutgoing.Text)) { EnableNext = false; }
      }
    }
    #endregion

    #region textBox_TextChanged
    /// <summary>
    /// A textbox value has changed
    /// </summary>
    private void textBoxEmail_TextChanged(object sender, EventArgs e)
    {
      // Each text change re-runs CheckEnableNext, so Next follows the fields whether they are
      // typed or filled by detection.
      CheckEnableNext();
    }
    /// <summary>
    /// A textbox value has changed
    /// </summary>
    private void textBoxServerIncoming_TextChanged(object sender, EventArgs e)
    {
      CheckEnableNext();
    }
    /// <summary>
    /// A textbox value has changed
    /// </summary>
    private void textBoxPortIncoming_TextChanged(object sender, EventArgs e)
    {
      CheckEnableNext();
    }

    /// <summary>
    /// A textbox value has changed
    /// </summary>
    private void textBoxServerOutgoing_TextChanged(object sender, EventArgs e)
    {
      CheckEnableNext();
    }

    /// <summary>
    /// A textbox value has changed
    /// </summary>
    private void textBoxPortOutgoing_TextChanged(object sender, EventArgs e)
    {
      CheckEnableNext();
    }
    #endregion


    private void checkBoxAuthenticationOutgoing_CheckedChanged(object sender, EventArgs e)
    {
      // The outgoing authentication button is shown only while authentication is ticked.
      buttonOutgoing.Visible = checkBoxAuthenticationOutgoing.Checked;
    }

    private void linkLabelAddNewEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Closes this wizard with Retry, pumps pending messages twice, hides it, and opens a fresh
      // wizard as a modal dialog from inside this handler.
      DialogResult = DialogResult.Retry;
      Close();

      Application.DoEvents();
      Application.DoEvents();

      Visible = false;
      FormNewAccountWizard newAccountWizard = new FormNewAccountWizard();
      newAccountWizard.ShowDialog();

    }

    private void buttonNext_Click(object sender, EventArgs e)
    {


    }

    private void tabPage1_Leave(object sender, EventArgs e)
    {

    }

    private void FormNewAccountWizard_Shown(object sender, EventArgs e)
    {
      // Puts the cursor in the address field once the form is visible.
      textBoxEmail.Focus();
    }

    private void buttonTestConnection_Click(object sender, EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      // A local flag, so a manual test does not change the gotoFinish field that detection uses.
      bool gotoFinish = false;
      try
      {
        // Exceptions from the test are ignored here; the messages below depend only on
        // _testException and the flag.
        TestConnection(ref gotoFinish);
      }
      catch
      {
      }
      this.Cursor = System.Windows.Forms.Cursors.Default;

      // _testException holds only an error from this test. A timeout sets none, so success is
      // reported only when the test connected and authenticated.
      if (_testException != null)
      {
        MessageBox.Show(this, _testException.Message);
      }
      else if (gotoFinish)
      {
        MessageBox.Show(this, Properties.Resources.TestConnectionOk);
      }
      else
      {
        MessageBox.Show(this, Properties.Resources.ServerNotFound, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Error from the latest test. It is cleared at the start of each TestConnection and set only
    /// when the worker finished without cancellation.
    /// </summary>
    private Exception _testException = null;

    private void linkLabelClientSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Passes the resource text to the shell, which opens it with its associated program.
      System.Diagnostics.Process.Start(Properties.Resources.EmailClientSettings);
    }

    private void textBoxServerIncoming_Leave(object sender, System.EventArgs e)
    {
      try
      {
        // Offers an smtp. host for the part after the first dot: imap.example.com adds
        // smtp.example.com to the outgoing suggestions. Text without a dot adds nothing.
        int dotOffset = textBoxServerIncoming.Text.IndexOf('.');
        if (dotOffset >= 0)
        {
          string serverDoamin = textBoxServerIncoming.Text.Substring(dotOffset + 1);
          textBoxServerOutgoing.AutoCompleteCustomSource.Add("smtp." + serverDoamin);
        }
      }
      catch { }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {

    }


  }
}
