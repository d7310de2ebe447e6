/*
 * Keeps a tray-resident form that synchronizes signature jobs on a schedule and lets the signed-in
 * user edit or sign them. A single countdown field drives the schedule. It is rebuilt from freshly
 * loaded settings each time it starts, and when it fires the sync runs on the UI thread before a
 * new countdown is built. The countdown is stopped while the job list is on screen and restarted
 * when the list is hidden, and the formVisible flag records which of these states holds. Every log
 * entry that reaches this form through ILogger is shown as an error balloon on the tray icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using BeldaNex.Utilities.Logging;
using BeldaNex.Utilities.Timers;
using BeldaNex.Utilities.Encryption;
using BeldaNex.Utilities.WordManagement;
using BeldaNex.Patterns.Command;

using Infragistics.Win;
using Infragistics.Win.UltraWinListView;


namespace BeldaNex.Services.ESignature {
    /// <summary>
    /// Implements ILogger so that messages from ESignService and from BroadcastLogger, which both
    /// get this form attached in Initialize, surface as tray balloons.
    /// </summary>
    public class FormMain : Form, ILogger {
        #region delegates
        /// <summary>
        /// Matches EnableButtons so that the call can be marshalled to the UI thread through
        /// Invoke.
        /// </summary>
        private delegate void SetButtonEnabled( bool enabled );
        #endregion

        #region constants
        /// <summary>
        /// This constant is OR'd into the window class style in the CreateParams override, so the
        /// style bit is set on every window created for this form.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 512;
        #endregion

        #region internal variable declaration
        /// <summary>
        /// Picks the tray icon image in SetIcon.
        /// </summary>
        private enum IconStatus { Normal, Synchronizing };
        /// <summary>
        /// Receives the same service and broadcast messages as this form.
        /// </summary>
        private LAIABLogger baseLogger = new LAIABLogger();

        /// <summary>
        /// Null whenever no schedule is running. SetIconText adds the sync time to the tooltip only
        /// when this is set.
        /// </summary>
        private ICountdown countdown = null;
        /// <summary>
        /// Passed to TimerFactory.Create for both the daily and the interval schedules.
        /// </summary>
        private string identifier = "esign";

        /// <summary>
        /// True while the job list is shown. The settings and authenticate handlers restart the
        /// countdown only when this is false.
        /// </summary>
        private bool formVisible = false;

        private const string balloonFormat = "{0,10} {1}\n{2,10} {3}";
        private const string balloonTitle = "BeldaNex ESignature";
        /// <summary>
        /// Milliseconds passed to ShowBalloonTip for both error and warning balloons.
        /// </summary>
        private const int balloonTimeout = 15000;
        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent must run first because Initialize uses notifyIcon1,
        /// contextAuthenticate and ultralistJobList.
        /// </summary>
        public FormMain() {
            InitializeComponent();

            Initialize();
        }
        #endregion

        #region event handling
        /// <summary>
        /// Stops the schedule so that no sync fires while the form is being torn down.
        /// </summary>
        private void FormMain_FormClosing( object sender, FormClosingEventArgs e ) {
            EndCountdown();
        }
        /// <summary>
        /// Hides the form instead of closing it and restarts the schedule that contextJobList_Click
        /// stopped when the list was shown.
        /// </summary>
        private void buttonClose_Click( object sender, EventArgs e ) {
            HideThisForm();

            BeginCountdown();
        }
        private void buttonSync_Click( object sender, EventArgs e ) {
            PerformSync();
        }
        private void buttonSign_Click( object sender, EventArgs e ) {
            SignSelected();
        }
        private void buttonEdit_Click( object sender, EventArgs e ) {
            EditSelected();
        }
        private void menuItemSync_Click( object sender, EventArgs e ) {
            PerformSync();
        }
        private void menuItemExit_Click( object sender, EventArgs e ) {
            ExitApplication();
        }
        private void menuItemFolder_Click( object sender, EventArgs e ) {
            ViewStorageFolder();
        }
        /// <summary>
        /// Opens the settings' LocalDirectory in the shell. If the directory does not exist,
        /// nothing happens.
        /// </summary>
        private void ViewStorageFolder() {
            string str = "";
            using( SettingsMgr settings = SettingsMgr.Load() ) {
                str = settings.LocalDirectory;
            }
            if( Directory.Exists( str ) ) {
                System.Diagnostics.Process.Start( str );
            }
        } // End ViewStorageFolder()
        private void menuItemLogs_Click( object sender, EventArgs e ) {
            ViewLog();
        }
        private void menuItemAbout_Click( object sender, EventArgs e ) {
            ShowAbout();
        }
        #endregion Event Handling

        #region auxiliary methods
        /// <summary>
        /// The loggers are attached before authentication so that messages raised during sign-in
        /// still appear. BeginCountdown runs last and may open the settings dialog if no users
        /// exist yet.
        /// </summary>
        private void Initialize() {
            notifyIcon1.BalloonTipClicked += new EventHandler( notifyIcon1_BalloonTipClicked );

            ESignService.AttachLogger( baseLogger );
            ESignService.AttachLogger( this );

            BroadcastLogger.Add( baseLogger );
            BroadcastLogger.Add( this );

            RequestAuthentication();

            InitializeListview();

            BeginCountdown();
        }
        /// <summary>
        /// Does nothing when a user is already authenticated or when there are no users. With one
        /// or more users it opens the authenticate dialog, and with two or more it relabels the
        /// menu item "Switch User".
        /// </summary>
        private void RequestAuthentication() {
            if( !AuthenticationContext.Exists ) {
                using( SettingsMgr settings = SettingsMgr.Load() ) {
                    if( settings.Users.Count > 0 &&
                        !AuthenticationContext.Exists ) {
                        // service has user data, but user has not authenticated as active user
                        // make user authenticate
                        contextAuthenticate_Click( this, EventArgs.Empty );
                    }
                    if( settings.Users.Count > 1 ) {
                        contextAuthenticate.Text = "Switch User";
                    }
                }
            } // End if we don't have authentication information
        } // End RequestAuthentication()
        /// <summary>
        /// When no users are configured, this shows a warning balloon and a modal settings dialog,
        /// then asks for authentication and configures the schedule. If the dialog still leaves no
        /// users, the countdown stays null and is not started.
        /// </summary>
        private void BeginCountdown() {
            if( countdown != null ) {
                EndCountdown();
            } // End if the countdown has been set already
            int userCount = GetUserCount();
            if( userCount > 0 ) {
                ConfigureCountdown();
            } else {
                using( FormSettings frmSettings = new FormSettings( 1 ) ) {
                    ShowUserBalloon();
                    frmSettings.ShowDialog();
                }
                RequestAuthentication();
                ConfigureCountdown();
            }
            if( countdown != null ) {
                // The tooltip is set after Start, so that it can show the countdown's EndingTime.
                countdown.Start();
                SetIconText( "Running" );
            }
        } // End BeginCountdown()
        /// <summary>
        /// Stops a running countdown and drops the reference. Because countdown is then null, the
        /// "Stopped" tooltip carries no sync time.
        /// </summary>
        private void EndCountdown() {
            if( countdown != null ) {
                if( countdown.IsRunning ) {
                    countdown.Stop();
                }

                countdown = null;
            } // End if the countdown is set
            SetIconText( "Stopped" );
        } // End EndCountdown()
        private int GetUserCount() {
            int userCount = 0;
            using( SettingsMgr settings = SettingsMgr.Load() ) {
                userCount = settings.Users.Count;
            }
            return userCount;
        }
        private void ConfigureCountdown() {
            // countdown stays null when there are no users or the interval type matches neither
            // case. One still running, started while the settings dialog was open, is stopped.
            EndCountdown();
            using( SettingsMgr settings = SettingsMgr.Load() ) {
                if( settings.Users.Count > 0 ) {
                    switch( settings.IntervalType ) {
                        case IntervalTypes.daily:
                            DateTime dt = settings.IntervalTime;
                            // Only the hour and minute of IntervalTime are used. For example, an
                            // IntervalTime of 17:30 becomes Create(17, 30, "esign").
                            countdown = TimerFactory.Create( dt.Hour, dt.Minute, identifier );
                            // CountdownEnded is what triggers each scheduled sync. CountdownUpdate
                            // is subscribed but has an empty body.
                            countdown.CountdownUpdate += new CoundownUpdateHandler( CountdownUpdate );
                            countdown.CountdownEnded += new CountdownEndedHandler( CountdownEnded );
                            break;

                        case IntervalTypes.interval:
                            TimeSpan span = settings.IntervalSpan;
                            countdown = TimerFactory.Create( span, identifier );
                            countdown.CountdownUpdate += new CoundownUpdateHandler( CountdownUpdate );
                            countdown.CountdownEnded += new CountdownEndedHandler( CountdownEnded );
                            break;
                    }
                } // End if there are users in the settings manager
            } // End using the settings
        } // End ConfigureCountdown()
        /// <summary>
        /// Disables "View Job List" so that it cannot be chosen again while the form is open.
        /// HideThisForm reverses each of these settings.
        /// </summary>
        private void ShowThisForm() {
            contextJobList.Enabled = false;
            formVisible = true;
            ShowInTaskbar = true;
            Visible = true;
            Refresh();
            WindowState = FormWindowState.Normal;
        } // End ShowThisForm()
        private void HideThisForm() {
            contextJobList.Enabled = true;
            formVisible = false;
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
            Visible = false;
            Refresh();
        } // End HideThisForm()
        /// <summary>
        /// Runs the whole sync synchronously on the calling thread, with the buttons disabled and
        /// the sync icon shown. Afterwards it reloads the list and sets the tooltip to "Stopped".
        /// When it is called from CountdownEnded, BeginCountdown then sets the tooltip to
        /// "Running".
        /// </summary>
        private void PerformSync() {
            SetIcon( IconStatus.Synchronizing );
            SetIconText( "Synchronizing" );
            EnableButtons( false );
            using( SynchronizationMgr sMgr = new SynchronizationMgr() ) {
                using( SettingsMgr sett = SettingsMgr.Load() ) {
                    // The storage path and users must be given to the manager before Synchronize
                    // is called.
                    sMgr.SetStoragePath( sett.LocalDirectory );
                    sMgr.AddUsers( sett.Users );
                    sMgr.Synchronize();
                } // End using the settings
            } // End using the synchronization manager
            EnableButtons( true );
            UpdateDisplayedList();
            SetIcon( IconStatus.Normal );
            SetIconText( "Stopped" );
        } // End PerformSync()
        /// <summary>
        /// Each checked job's file is looked up at LocalDirectory/ObjectId/Filename, where ObjectId
        /// is the current user's. The user folder is created if it is missing. A job whose file is
        /// absent is logged and skipped.
        /// </summary>
        private void EditSelected() {
            bool shown = false;
            JobStateList selectedItems = FindCheckedItems();
            if( selectedItems.Count > 0 ) {
                string directory = "";
                using( SettingsMgr settings = SettingsMgr.Load() ) {
                    directory = System.IO.Path.Combine(
                        settings.LocalDirectory,
                        AuthenticationContext.Current.ObjectId.ToString()
                    );
                    if( !Directory.Exists( directory ) ) {
                        Directory.CreateDirectory( directory );
                    } // End if the directory does not exist
                } // End using the settings

                // One freshly loaded list instance is shared by reference between the before-close
                // receiver and the after-close cleanup commands attached to every editor below.
                JobStateList jStateList = JobStateList.Load();

                SignatureReceiver signReceiver = new SignatureReceiver( ref jStateList );
                DocumentCleanup docCleanup = new DocumentCleanup( ref jStateList );

                EntryType eType = EntryType.General;
                // The buttons stay disabled while documents are open, so no sync, sign or second
                // edit starts during the wait below.
                EnableButtons( false );
                foreach( JobState jState in selectedItems ) {
                    string filepath = System.IO.Path.Combine( directory, jState.Filename );
                    if( File.Exists( filepath ) ) {
                        // A separate editor is used for each file, and every broadcast logger is
                        // attached to it.
                        using( WordEditor wordEditor = new WordEditor( true, WordOpenMode.Single, null ) ) {
                            foreach( ILogger logger in BroadcastLogger.Loggers ) {
                                wordEditor.AttachLogger( logger );
                            }

                            wordEditor.AttachBeforeCloseCommands( signReceiver );
                            wordEditor.AttachAfterCloseCommands( docCleanup );

                            // The job id, as a string, is passed when opening through
                            // FileEncryptor and again when unprotecting the document.
                            if( wordEditor.OpenForEdit( filepath, new FileEncryptor(), jState.JobId.ToString() ) ) {
                                if( wordEditor.IsProtected ) {
                                    wordEditor.Unprotect( jState.JobId.ToString() );
                                }

                                // Blocks until the user closes the document. It polls every 500 ms
                                // and pumps messages so the UI keeps repainting, which means the
                                // files are handled one at a time.
                                while( wordEditor.DocumentList.Count > 0 ) {
                                    System.Threading.Thread.Sleep( 500 );
                                    Application.DoEvents();
                                } // End while there are documents in the document list

                                shown = true;
                            } // End if open for edit worked
                        } // End using the word editor
                    } else {
                        // This broadcast also reaches this form's Write, so a missing file shows
                        // up as an error balloon.
                        BroadcastLogger.Broadcast( string.Format( "The file [ {0} ] cannot be found.", filepath ), eType );
                    } // End if the file does not exist
                } // End foreach( JobState jState )
                EnableButtons( true );
            } else {
                MessageBox.Show( "Please select the jobs you wish to sign.", Text );
            } // End if the selected items are more than 0

            // Runs on both branches, including when nothing was checked.
            SignatureSession.Reset();
            // The list is reloaded only when at least one document actually opened.
            if( shown ) {
                UpdateDisplayedList();
            }
        } // End EditSelected()
        /// <summary>
        /// Asks for a single decision covering all checked jobs. A Signed result is saved by job id
        /// only if its UserId matches the authenticated user. Any other result except None is saved
        /// per job by JobName. A None result saves nothing.
        /// </summary>
        private void SignSelected() {
            bool shown = false;
            JobStateList selectedItems = FindCheckedItems();
            if( selectedItems.Count > 0 ) {
                List<int> jobIds = new List<int>();
                foreach( JobState jState in selectedItems ) {
                    jobIds.Add( jState.JobId );
                }
                using( FormSign frmSign = new FormSign( "muliple" ) ) {
                    ESignRequestResult result = frmSign.ShowDialog( true );
                    if( result.Signature != SignatureResult.None ) {
                        if( result.Signature == SignatureResult.Signed ) {
                            if( result.UserId == AuthenticationContext.Current.UserId ) {
                                JobStateList jStateList = JobStateList.Load();
                                jStateList.UpdateSignatures( jobIds.ToArray(), result.Signature, result.Approval );
                                jStateList.Save();
                                shown = true;
                            } else {
                                MessageBox.Show( "The user id provided did not that of the currently authenticated user.", Text );
                            } // End if we know who it is
                        } else {
                            // The whole result, rejection comments included, goes on each job.
                            JobStateList jStateList = JobStateList.Load();
                            foreach( JobState jState in selectedItems ) {
                                jStateList.UpdateSignature( jState.JobName, result );
                            }
                            jStateList.Save();
                            shown = true;
                        }
                    } // End if the signature doesn't come back as none
                } // End using the form (frmSign)
            } else {
                MessageBox.Show( "Please select the jobs you wish to sign.", Text );
            } // End if selected items count > 0

            if( shown ) {
                UpdateDisplayedList();
            }
        } // End SignSelected()
        /// <summary>
        /// Exits only after the user confirms. The tray menu's Exit, in contextExit_Click, skips
        /// this prompt.
        /// </summary>
        private void ExitApplication() {
            string title = "BeldaNex ESignature";
            string msg = "This will exit the application.\n" +
                "\n" +
                "If you would like to close this window and but still allow synching to take " +
                "place in the background, use the Close button located on the bottom of this form.\n" +
                "\n" +
                "Do you wish to stop synching and exit the application?";
            if( MessageBox.Show( msg, title, MessageBoxButtons.OKCancel ) == DialogResult.OK ) {
                Application.Exit();
            }
        } // End ExitApplication()
        /// <summary>
        /// Opens trace.log in the executable's folder, if the file exists. Clicking a balloon also
        /// lands here.
        /// </summary>
        private void ViewLog() {
            string filedir = Path.GetDirectoryName( Application.ExecutablePath );
            string filename = "trace.log";
            string filepath = Path.Combine( filedir, filename );
            if( File.Exists( filepath ) ) {
                System.Diagnostics.Process.Start( filepath );
            }
        } // End ViewLog()
        private void ShowAbout() {
            using( FormAbout frmAbout = new FormAbout() ) {
                frmAbout.ShowDialog();
            }
        }
        /// <summary>
        /// When called off the UI thread, this re-invokes itself through Invoke. Close is disabled
        /// as well, so the form cannot be hidden in the middle of an operation.
        /// </summary>
        private void EnableButtons( bool enabled ) {
            if( InvokeRequired ) {
                SetButtonEnabled setter = new SetButtonEnabled( EnableButtons );
                Invoke( setter, new object[] { enabled } );
            } else {
                buttonClose.Enabled = enabled;
                buttonEdit.Enabled = enabled;
                buttonSign.Enabled = enabled;
                buttonSync.Enabled = enabled;
                menuItemSync.Enabled = enabled;
            }
        }
        /// <summary>
        /// With a countdown set, the tooltip has two lines. "BeldaNex ESignature (Running)" is 29
        /// characters, the newline is 1 and "Sync Time: " is 11, which leaves 22 characters of the
        /// 63 for EndingTime before it is cut off.
        /// </summary>
        private void SetIconText( string status ) {
            if( countdown == null ) {
                string toolTipDisplay = string.Format(
                    "{0} ({1})",
                    "BeldaNex ESignature",
                    status
                );
                notifyIcon1.Text = toolTipDisplay;
            } else {
                string toolTipDisplay = string.Format(
                    "{0} ({1})",
                    "BeldaNex ESignature",
                    status
                );
                string toolTipDisplay2 = string.Format(
                    "Sync Time: {0}",
                    countdown.EndingTime
                );
                string toolTip = string.Format(
                    "{0}\n{1}",
                    toolTipDisplay,
                    toolTipDisplay2
                );
                // A tray icon's text holds at most 63 characters.
                notifyIcon1.Text = toolTip.Substring( 0, Math.Min( toolTip.Length, 63 ) );
            }
        } // End SetIconText()
        /// <summary>
        /// The default case falls back to the normal icon.
        /// </summary>
        private void SetIcon( IconStatus status ) {
            switch( status ) {
                case IconStatus.Normal: notifyIcon1.Icon = Properties.Resources.esig; break;
                case IconStatus.Synchronizing: notifyIcon1.Icon = Properties.Resources.sync; break;
                default: notifyIcon1.Icon = Properties.Resources.esig; break;
            }
        }
        /// <summary>
        /// Resets the title, then appends the user's name when one is authenticated, giving for
        /// example "BeldaNex ESignature  [ name ]".
        /// </summary>
        private void UpdateFormText() {
            Text = "BeldaNex ESignature";
            if( AuthenticationContext.Exists ) {
                Text = string.Format( "{0}  [ {1} ]", Text, AuthenticationContext.Current.Name );
            }
        }
        private void InitializeListview() {
            ultralistJobList.ItemCheckStateChanging += new ItemCheckStateChangingEventHandler( ultralistJobList_ItemCheckStateChanging );
        }
        /// <summary>
        /// A signed job cannot be checked. Its box is forced back to Indeterminate and the change
        /// is cancelled. Items whose Tag is null are left alone.
        /// </summary>
        private void ultralistJobList_ItemCheckStateChanging( object sender, ItemCheckStateChangingEventArgs e ) {
            JobState jState = (JobState)e.Item.Tag;
            if( jState != null ) {
                if( jState.Signature == SignatureResult.Signed ) {
                    e.Item.CheckState = CheckState.Indeterminate;
                    e.Cancel = true;
                } // End if the job state signature result is set to signed
            } // End if the job state is not null
        } // End ultralistJobList_ItemCheckStateChanging()
        /// <summary>
        /// Both the colour and the group are found by the lower-cased Signature name.
        /// InitializeComponent defines only "none", "signed", "skipped" and "rejected", so for
        /// example Signed maps to "signed", which gives dark green text in the "Signed" group. A
        /// priority job's image replaces the normal one.
        /// </summary>
        private UltraListViewItem AddListItem( JobState jState ) {
            UltraListViewItem uItem = ultralistJobList.Items.Add( jState.JobId.ToString() );

            uItem.SubItems["colReference"].Value = jState.Reference;
            uItem.SubItems["colDepartment"].Value = jState.Department;
            uItem.SubItems["colStatus"].Value = jState.Signature.ToString();
            uItem.SubItems["colDate"].Value = jState.Created;
            uItem.Appearance.ForeColor = ultralistJobList.Appearances[jState.Signature.ToString().ToLower()].ForeColor;
            uItem.Appearance.Image = Properties.Resources.normal;
            if( jState.Priority ) {
                uItem.Appearance.Image = Properties.Resources.priority;
            }

            uItem.Group = ultralistJobList.Groups[jState.Signature.ToString().ToLower()];

            // Indeterminate marks a signed job. Such items are never returned by FindCheckedItems,
            // and the check handler refuses to change them.
            if( jState.Signature == SignatureResult.Signed ) {
                uItem.CheckState = CheckState.Indeterminate;
            } else {
                uItem.CheckState = CheckState.Unchecked;
            }

            // The job name appears in the main column. The Tag holds the JobState that
            // FindCheckedItems and the check handler read back.
            uItem.Value = jState.JobName;
            uItem.Tag = jState;

            return uItem;
        } // End AddListItem()
        /// <summary>
        /// The list is always cleared, but it is refilled only when a user is authenticated, with
        /// the jobs whose indices FindUserIndices returns for that user's ObjectId. BeginUpdate and
        /// EndUpdate batch the redraw.
        /// </summary>
        private void UpdateDisplayedList() {
            if( InvokeRequired ) {
                Invoke( new MethodInvoker( UpdateDisplayedList ) );
            } else {
                ultralistJobList.Items.Clear();
                if( AuthenticationContext.Exists ) {
                    ESignUser user = AuthenticationContext.Current;
                    JobStateList jStateList = JobStateList.Load();
                    int[] indexes = jStateList.FindUserIndices( user.ObjectId );
                    ultralistJobList.BeginUpdate();
                    foreach( int index in indexes ) {
                        JobState jState = jStateList[index];
                        AddListItem( jState );
                    } // End foreach( int index ) on the indexes for each jState that belongs to the user
                    ultralistJobList.EndUpdate( true );
                }
            }
        } // End UpdateDisplayedList()
        /// <summary>
        /// Collects the JobState from the Tag of every item that is fully Checked. Indeterminate
        /// (signed) and unchecked items are left out, and the result is empty when nothing is
        /// checked.
        /// </summary>
        private JobStateList FindCheckedItems() {
            JobStateList selectedItems = new JobStateList();
            foreach( UltraListViewItem uItem in ultralistJobList.Items ) {
                if( uItem.CheckState == CheckState.Checked ) {
                    JobState jState = (JobState)uItem.Tag;
                    selectedItems.Add( jState );
                }
            }
            return selectedItems;
        }
        /// <summary>
        /// Every log write reaches this method with the Error icon, whatever its entry type.
        /// Clicking the balloon opens the log through notifyIcon1_BalloonTipClicked.
        /// </summary>
        private void ShowErrorBalloon( string message ) {
            string msg = string.Format(
                "{0}\n\n{1}",
                message,
                "Click here to view the error log."
            );
            notifyIcon1.ShowBalloonTip(
                balloonTimeout,
                balloonTitle,
                msg,
                ToolTipIcon.Error
            );
        }
        private void notifyIcon1_BalloonTipClicked( object sender, EventArgs e ) {
            ViewLog();
        }
        /// <summary>
        /// Shown by BeginCountdown just before the settings dialog opens when there are no users.
        /// </summary>
        private void ShowUserBalloon() {
            string msg = "You must add at least one user before service will run.";
            string title = "BeldaNex ESignature";
            notifyIcon1.ShowBalloonTip( balloonTimeout, title, msg, ToolTipIcon.Warning );
        }
        #endregion Auxiliary Methods

        #region event raisers
        private void CountdownUpdate( object sender, CountdownUpdateEventArgs e ) {
        }
        private void CountdownEnded( object sender, CountdownEndedEventArgs e ) {
            // The countdown ends on a thread-pool thread; the sync runs on the UI thread.
            if( InvokeRequired ) {
                Invoke( new CountdownEndedHandler( CountdownEnded ), new object[] { sender, e } );
                return;
            }
            // The countdown is discarded before syncing and rebuilt afterwards, so the next run
            // uses the settings as they are after the sync.
            EndCountdown();
            PerformSync();
            BeginCountdown();
        }
        #endregion

        #region ILogger Members
        /// <summary>
        /// Both overloads ignore the entry type and show only the text.
        /// </summary>
        public void Write( Exception e, EntryType t ) {
            ShowErrorBalloon( e.Message );
        }

        public void Write( string message, EntryType t ) {
            ShowErrorBalloon( message );
        }
        #endregion // ILogger Members

        #region context menu
        /// <summary>
        /// Exits immediately, without the confirmation that ExitApplication asks for.
        /// </summary>
        private void contextExit_Click( object sender, EventArgs e ) {
            Application.Exit();
        }
        /// <summary>
        /// Settings are edited with the countdown stopped. BeginCountdown then rereads them, once
        /// the job list is hidden, because the countdown stays stopped while the list is on screen.
        /// </summary>
        private void contextSettings_Click( object sender, EventArgs e ) {
            EndCountdown();
            using( FormSettings settings = new FormSettings() ) {
                settings.ShowDialog();
            }
            if( !formVisible ) {
                BeginCountdown();
            }
        } // End contextSettings_Click()
        /// <summary>
        /// Stops the schedule and disables the menu item so that it cannot be reopened during the
        /// dialog. The dialog is disposed in finally. On OK the list and title are refreshed.
        /// During Initialize, formVisible is false, so this starts a countdown that the later
        /// BeginCountdown call ends and rebuilds.
        /// </summary>
        private void contextAuthenticate_Click( object sender, EventArgs e ) {
            EndCountdown();
            contextAuthenticate.Enabled = false;
            FormAuthenticate frmAuth = new FormAuthenticate();
            try {
                if( frmAuth.ShowDialog() == DialogResult.OK ) {
                    UpdateDisplayedList();
                    UpdateFormText();
                }
                if( !formVisible ) {
                    BeginCountdown();
                }
            } finally {
                if( frmAuth != null ) {
                    frmAuth.Dispose();
                }
            }
            contextAuthenticate.Enabled = true;
        } // End contextAuthenticate_Click()
        /// <summary>
        /// The schedule stays stopped while the list is shown, until the Close button restarts it.
        /// </summary>
        private void contextJobList_Click( object sender, EventArgs e ) {
            EndCountdown();
            ShowThisForm();
        }
        private void contextAbout_Click( object sender, EventArgs e ) {
            ShowAbout();
        }
        #endregion Context Menu

        #region overridden form methods
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CP_NOCLOSE_BUTTON;
                return cp;
            }
        }
        #endregion

        #region auto-generated code
        /// <summary>
        /// Owns notifyIcon1 and contextMenuStrip1, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem contextExit;
        private System.Windows.Forms.ToolStripMenuItem contextSettings;
        private System.Windows.Forms.ToolStripMenuItem contextJobList;
        private System.Windows.Forms.ToolStripMenuItem contextAuthenticate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem contextAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.UltraWinListView.UltraListView ultralistJobList;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonSign;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonSync;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuItemSync;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemExit;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuItemFolder;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuItemLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem menuItemAbout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;

        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
                // Mono's NotifyIcon does not join the container it is given.
                notifyIcon1.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Defines the list appearances and groups keyed "none", "signed", "skipped" and
        /// "rejected", plus the sub-item column keys that AddListItem writes to. It also sets the
        /// fixed-size form to start minimized and hidden from the taskbar, with the tray icon
        /// visible and carrying the context menu.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FormMain ) );
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance( "none", 327203422 );
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance( "signed", 327296360 );
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance( "skipped", 327319532 );
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance( "rejected", 327341907 );
            Infragistics.Win.UltraWinListView.UltraListViewGroup ultraListViewGroup1 = new Infragistics.Win.UltraWinListView.UltraListViewGroup();
            Infragistics.Win.UltraWinListView.UltraListViewGroup ultraListViewGroup2 = new Infragistics.Win.UltraWinListView.UltraListViewGroup();
            Infragistics.Win.UltraWinListView.UltraListViewGroup ultraListViewGroup3 = new Infragistics.Win.UltraWinListView.UltraListViewGroup();
            Infragistics.Win.UltraWinListView.UltraListViewGroup ultraListViewGroup4 = new Infragistics.Win.UltraWinListView.UltraListViewGroup();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn( "colReference" );
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn( "colDate" );
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn( "colStatus" );
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn4 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn( "colDepartment" );
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn5 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn( "" );
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon( this.components );
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.contextAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextJobList = new System.Windows.Forms.ToolStripMenuItem();
            this.contextAuthenticate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.contextExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSync = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ultralistJobList = new Infragistics.Win.UltraWinListView.UltraListView();
            this.buttonSync = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSign = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.ultralistJobList ) ).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipTitle = "BeldaNex ESignature";
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ( (System.Drawing.Icon)( resources.GetObject( "notifyIcon1.Icon" ) ) );
            this.notifyIcon1.Text = "BeldaNex ESignature";
            this.notifyIcon1.Visible = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.contextAbout,
            this.toolStripSeparator3,
            this.contextJobList,
            this.contextAuthenticate,
            this.toolStripSeparator2,
            this.contextSettings,
            this.toolStripSeparator4,
            this.contextExit} );
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size( 148, 132 );
            // 
            // contextAbout
            // 
            this.contextAbout.Image = global::BeldaNex.Services.ESignature.Properties.Resources.Help;
            this.contextAbout.Name = "contextAbout";
            this.contextAbout.Size = new System.Drawing.Size( 147, 22 );
            this.contextAbout.Text = "About";
            this.contextAbout.Click += new System.EventHandler( this.contextAbout_Click );
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size( 144, 6 );
            // 
            // contextJobList
            // 
            this.contextJobList.Image = global::BeldaNex.Services.ESignature.Properties.Resources.list_icon;
            this.contextJobList.Name = "contextJobList";
            this.contextJobList.Size = new System.Drawing.Size( 147, 22 );
            this.contextJobList.Text = "View Job List";
            this.contextJobList.Click += new System.EventHandler( this.contextJobList_Click );
            // 
            // contextAuthenticate
            // 
            this.contextAuthenticate.Image = global::BeldaNex.Services.ESignature.Properties.Resources.authentication_icon;
            this.contextAuthenticate.Name = "contextAuthenticate";
            this.contextAuthenticate.Size = new System.Drawing.Size( 147, 22 );
            this.contextAuthenticate.Text = "Authenticate";
            this.contextAuthenticate.Click += new System.EventHandler( this.contextAuthenticate_Click );
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size( 144, 6 );
            // 
            // contextSettings
            // 
            this.contextSettings.Image = global::BeldaNex.Services.ESignature.Properties.Resources.settings_icon;
            this.contextSettings.Name = "contextSettings";
            this.contextSettings.Size = new System.Drawing.Size( 147, 22 );
            this.contextSettings.Text = "Settings";
            this.contextSettings.Click += new System.EventHandler( this.contextSettings_Click );
            // 
            // contextExit
            // 
            this.contextExit.Image = global::BeldaNex.Services.ESignature.Properties.Resources.exit_icon;
            this.contextExit.Name = "contextExit";
            this.contextExit.Size = new System.Drawing.Size( 147, 22 );
            this.contextExit.Text = "Exit";
            this.contextExit.Click += new System.EventHandler( this.contextExit_Click );
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.toolsToolStripMenuItem1,
            this.helpToolStripMenuItem1} );
            this.menuStrip1.Location = new System.Drawing.Point( 0, 0 );
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size( 710, 24 );
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSync,
            this.toolStripSeparator1,
            this.menuItemExit} );
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size( 35, 20 );
            this.fileToolStripMenuItem1.Text = "File";
            // 
            // menuItemSync
            // 
            this.menuItemSync.Image = global::BeldaNex.Services.ESignature.Properties.Resources.sync_icon;
            this.menuItemSync.Name = "menuItemSync";
            this.menuItemSync.Size = new System.Drawing.Size( 152, 22 );
            this.menuItemSync.Text = "Synchronize";
            this.menuItemSync.Click += new System.EventHandler( this.menuItemSync_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size( 149, 6 );
            // 
            // menuItemExit
            // 
            this.menuItemExit.Image = global::BeldaNex.Services.ESignature.Properties.Resources.exit_icon;
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Size = new System.Drawing.Size( 152, 22 );
            this.menuItemExit.Text = "Exit";
            this.menuItemExit.Click += new System.EventHandler( this.menuItemExit_Click );
            // 
            // toolsToolStripMenuItem1
            // 
            this.toolsToolStripMenuItem1.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFolder} );
            this.toolsToolStripMenuItem1.Name = "toolsToolStripMenuItem1";
            this.toolsToolStripMenuItem1.Size = new System.Drawing.Size( 44, 20 );
            this.toolsToolStripMenuItem1.Text = "Tools";
            // 
            // menuItemFolder
            // 
            this.menuItemFolder.Image = global::BeldaNex.Services.ESignature.Properties.Resources.openfolderHS;
            this.menuItemFolder.Name = "menuItemFolder";
            this.menuItemFolder.Size = new System.Drawing.Size( 185, 22 );
            this.menuItemFolder.Text = "Open Storage Folder";
            this.menuItemFolder.Click += new System.EventHandler( this.menuItemFolder_Click );
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.menuItemLog,
            this.toolStripSeparator6,
            this.menuItemAbout} );
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size( 40, 20 );
            this.helpToolStripMenuItem1.Text = "Help";
            // 
            // menuItemLog
            // 
            this.menuItemLog.Image = global::BeldaNex.Services.ESignature.Properties.Resources.ActualSizeHS;
            this.menuItemLog.Name = "menuItemLog";
            this.menuItemLog.Size = new System.Drawing.Size( 127, 22 );
            this.menuItemLog.Text = "View Log";
            this.menuItemLog.Click += new System.EventHandler( this.menuItemLogs_Click );
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size( 124, 6 );
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Image = global::BeldaNex.Services.ESignature.Properties.Resources.Help;
            this.menuItemAbout.Name = "menuItemAbout";
            this.menuItemAbout.Size = new System.Drawing.Size( 127, 22 );
            this.menuItemAbout.Text = "About";
            this.menuItemAbout.Click += new System.EventHandler( this.menuItemAbout_Click );
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point( 0, 24 );
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add( this.ultralistJobList );
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add( this.buttonSync );
            this.splitContainer1.Panel2.Controls.Add( this.buttonClose );
            this.splitContainer1.Panel2.Controls.Add( this.buttonSign );
            this.splitContainer1.Panel2.Controls.Add( this.buttonEdit );
            this.splitContainer1.Size = new System.Drawing.Size( 710, 390 );
            this.splitContainer1.SplitterDistance = 328;
            this.splitContainer1.TabIndex = 2;
            // 
            // ultralistJobList
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance2.ForeColor = System.Drawing.Color.DarkGreen;
            appearance3.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 128 ) ) ) ) );
            appearance3.ForeColor = System.Drawing.Color.DarkGoldenrod;
            appearance4.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 128 ) ) ) ), ( (int)( ( (byte)( 128 ) ) ) ) );
            appearance4.ForeColor = System.Drawing.Color.DarkRed;
            this.ultralistJobList.Appearances.Add( appearance1 );
            this.ultralistJobList.Appearances.Add( appearance2 );
            this.ultralistJobList.Appearances.Add( appearance3 );
            this.ultralistJobList.Appearances.Add( appearance4 );
            this.ultralistJobList.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.ultralistJobList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultralistJobList.GroupHeaderMargins.Top = 10;
            ultraListViewGroup1.Key = "signed";
            ultraListViewGroup1.Text = "Signed";
            ultraListViewGroup2.Key = "rejected";
            ultraListViewGroup2.Text = "Rejected";
            ultraListViewGroup3.Key = "skipped";
            ultraListViewGroup3.Text = "Skipped";
            ultraListViewGroup4.Key = "none";
            ultraListViewGroup4.Text = "Not Viewed";
            this.ultralistJobList.Groups.AddRange( new Infragistics.Win.UltraWinListView.UltraListViewGroup[] {
            ultraListViewGroup1,
            ultraListViewGroup2,
            ultraListViewGroup3,
            ultraListViewGroup4} );
            appearance5.FontData.SizeInPoints = 9F;
            this.ultralistJobList.ItemSettings.Appearance = appearance5;
            this.ultralistJobList.ItemSettings.DefaultImage = global::BeldaNex.Services.ESignature.Properties.Resources.normal_list;
            this.ultralistJobList.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.None;
            this.ultralistJobList.Location = new System.Drawing.Point( 0, 0 );
            this.ultralistJobList.MainColumn.DataType = typeof( string );
            this.ultralistJobList.MainColumn.Key = "colName";
            this.ultralistJobList.MainColumn.Text = "Job Name";
            this.ultralistJobList.MainColumn.VisiblePositionInDetailsView = 1;
            this.ultralistJobList.MainColumn.Width = 100;
            this.ultralistJobList.Name = "ultralistJobList";
            this.ultralistJobList.Size = new System.Drawing.Size( 706, 324 );
            ultraListViewSubItemColumn1.DataType = typeof( string );
            ultraListViewSubItemColumn1.Key = "colReference";
            ultraListViewSubItemColumn1.Text = "Reference";
            ultraListViewSubItemColumn1.VisiblePositionInDetailsView = 2;
            ultraListViewSubItemColumn1.Width = 255;
            ultraListViewSubItemColumn2.DataType = typeof( System.DateTime );
            ultraListViewSubItemColumn2.Key = "colDate";
            ultraListViewSubItemColumn2.Text = "Date Created";
            ultraListViewSubItemColumn2.VisiblePositionInDetailsView = 5;
            ultraListViewSubItemColumn2.Width = 125;
            ultraListViewSubItemColumn3.Key = "colStatus";
            ultraListViewSubItemColumn3.Text = "Status";
            ultraListViewSubItemColumn3.VisiblePositionInDetailsView = 4;
            ultraListViewSubItemColumn4.Key = "colDepartment";
            ultraListViewSubItemColumn4.Text = "Department";
            ultraListViewSubItemColumn4.VisiblePositionInDetailsView = 3;
            ultraListViewSubItemColumn4.Width = 85;
            ultraListViewSubItemColumn5.VisiblePositionInDetailsView = 0;
            ultraListViewSubItemColumn5.Width = 22;
            this.ultralistJobList.SubItemColumns.AddRange( new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3,
            ultraListViewSubItemColumn4,
            ultraListViewSubItemColumn5} );
            this.ultralistJobList.TabIndex = 0;
            this.ultralistJobList.Text = "ultraListView1";
            this.ultralistJobList.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ultralistJobList.ViewSettingsDetails.AllowColumnMoving = false;
            this.ultralistJobList.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.ultralistJobList.ViewSettingsDetails.FullRowSelect = true;
            // 
            // buttonSync
            // 
            this.buttonSync.Location = new System.Drawing.Point( 478, 13 );
            this.buttonSync.Name = "buttonSync";
            this.buttonSync.Size = new System.Drawing.Size( 101, 29 );
            this.buttonSync.TabIndex = 4;
            this.buttonSync.Text = "Sync";
            this.buttonSync.UseVisualStyleBackColor = true;
            this.buttonSync.Click += new System.EventHandler( this.buttonSync_Click );
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point( 595, 13 );
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size( 101, 29 );
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler( this.buttonClose_Click );
            // 
            // buttonSign
            // 
            this.buttonSign.Location = new System.Drawing.Point( 154, 13 );
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size( 126, 29 );
            this.buttonSign.TabIndex = 2;
            this.buttonSign.Text = "Sign Without Editing";
            this.buttonSign.UseVisualStyleBackColor = true;
            this.buttonSign.Click += new System.EventHandler( this.buttonSign_Click );
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point( 12, 13 );
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size( 126, 29 );
            this.buttonEdit.TabIndex = 1;
            this.buttonEdit.Text = "Edit Selected Jobs";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler( this.buttonEdit_Click );
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size( 144, 6 );
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 710, 414 );
            this.Controls.Add( this.splitContainer1 );
            this.Controls.Add( this.menuStrip1 );
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size( 718, 441 );
            this.MinimumSize = new System.Drawing.Size( 718, 441 );
            this.Name = "FormMain";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BeldaNex ESignature";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FormMain_FormClosing );
            this.contextMenuStrip1.ResumeLayout( false );
            this.menuStrip1.ResumeLayout( false );
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout( false );
            this.splitContainer1.Panel2.ResumeLayout( false );
            this.splitContainer1.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.ultralistJobList ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion
    }
}
