/*
 * Decides, for each check of one account, whether to run a quick first pass, a full
 * synchronization or only a notify pass. FullSynchroCounter and NotifyCounter collect requests,
 * including those from C_Account's inbox status setter. StartSynchro reads the counters together
 * with the elapsed time to set SynchroMode and the account's SynchronizeAllMessages flag, and
 * EndSynchro consumes them after the pass.
 */
using System;

namespace EasyEmailClient
{
    public class C_AccountSynchroManager
    {
        public enum TSychroMode
        {
            Notify,
            SynchronizeAll,
            QuickSynchro
        }
        private C_Account _account;
        private TSychroMode _synchroMode = TSychroMode.SynchronizeAll;
        private int _fullSynchroCounter;
        private int _notifyCounter;

        public C_AccountSynchroManager(C_Account account)
        {
            _account = account;
        }

        public TSychroMode SynchroMode
        {
            get { return _synchroMode; }
            set { _synchroMode = value; }
        }

        public int FullSynchroCounter
        {
            get { return _fullSynchroCounter; }
            set { _fullSynchroCounter = value; }
        }

        public int NotifyCounter
        {
            get { return _notifyCounter; }
            set { _notifyCounter = value; }
        }

        public C_Account Account
        {
            get { return _account; }
            set { _account = value; }
        }

        public void StartSynchro()
        {
            this.StartSynchro(false);
        }

        /// <summary>
        /// Example: with the last full pass at 10:00, the default 300000 ms interval and a counter
        /// of 0, a call at 10:03 gives Notify. A call at 10:05 gives SynchronizeAll and moves
        /// DateTimeSynchroAll to 10:05.
        /// </summary>
        public void StartSynchro(bool addFullSynchro)
        {
            if (addFullSynchro)
                this.FullSynchroCounter++;

            // Queued full requests are capped at 2 before the decision; SynchroRequest itself does
            // not cap them.
            if (this.FullSynchroCounter >= 2)
                this.FullSynchroCounter = 2;

            Account.DateTimeUpdated = DateTime.Now;
            DateTime dtake = Account.DateTimeSynchroAll.AddMilliseconds(Account.CheckFolderInterval);

            if (Account.FirstTime | FullSynchroCounter > 0 | Account.DateTimeUpdated >= dtake)
            {
                // The first check picks QuickSynchro and adds one full request after the cap, so
                // the counter can reach 3. It leaves DateTimeSynchroAll and FirstTime unchanged.
                if (Account.FirstTime)
                {
                    this.SynchroMode = TSychroMode.QuickSynchro;
                    Account.SynchronizeAllMessages = true;
                    this.FullSynchroCounter++;
                    return;
                }
                else
                {

                    Account.SynchronizeAllMessages = true;
                    Account.DateTimeSynchroAll = Account.DateTimeUpdated;
                    this.SynchroMode = TSychroMode.SynchronizeAll;
                    return;
                }

            }
            else
            {
                Account.SynchronizeAllMessages = false;
                this.SynchroMode = TSychroMode.Notify;
            }
        }

        public void EndSynchro()
        {
            // Only a SynchronizeAll pass consumes a full request. Notify requests are all cleared
            // at once.
            if ((this.SynchroMode == TSychroMode.SynchronizeAll) && (this.FullSynchroCounter > 0))
                this.FullSynchroCounter--;
            if ((this.NotifyCounter > 0))
                this.NotifyCounter = 0;
        }

        public void SynchroRequest()
        {
            this.FullSynchroCounter++;
        }

        public void NotifyRequest()
        {
            this.NotifyCounter++;
        }

        public bool IsSynchroRequest
        {
            get { return this.FullSynchroCounter > 0; }
        }

        public bool IsNotifyRequest
        {
            get { return this.NotifyCounter > 0; }
        }

    }
}
