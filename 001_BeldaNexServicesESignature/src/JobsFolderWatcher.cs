/*
 * Watches the configured jobs folder. On each change it rebuilds the job states from every .doc
 * file there and raises StateChange with the change type. Start and Stop switch the
 * JobsFolderMonitor on and off. The monitor gets the folder path once at construction, while
 * OnChanged rereads the path from settings on each change.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BeldaNex.Utilities.Logging;

namespace BeldaNex.Services.ESignature
{
    public class StatesChangedEventArgs : EventArgs
    {
        public WatcherChangeTypes ChangeType;
        public JobStateList JobStates;
    }

    public class JobsFolderWatcher
    {
        private const string FOLDER_KEY = "JobsFolder";
        private System.ComponentModel.IContainer components;
        private JobsFolderMonitor monitor;

        public event EventHandler<StatesChangedEventArgs> StateChange;

        public JobsFolderWatcher(System.ComponentModel.IContainer container)
        {
            components = container;


            using (SettingsMgr settings = SettingsMgr.Load())
            {
                monitor = new JobsFolderMonitor(settings.JobsFolder, container);
            }

            monitor.Changed += OnChanged;
        }

        public void Start()
        {
            monitor.Enabled = true;
        }

        public void Stop()
        {
            monitor.Enabled = false;
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            // A fresh list is built per change, so each event carries a full snapshot rather than
            // only the changed file.
            JobStateList states = new JobStateList();

            //Create a new JobState object and other specifics that correspond
            //with this particular event.
            using (SettingsMgr settings = SettingsMgr.Load())
            {
                string folder = settings.JobsFolder;

                // When the folder is missing, the change is only logged and StateChange is not
                // raised.
                if (!Directory.Exists(folder))
                {
                    if (e != null)
                    {
                        BroadcastLogger.Broadcast(e.FullPath + " could not be accessed.");
                    }
                    BroadcastLogger.Broadcast(folder + " could not be found.");
                    return;
                }

                // With a three-character extension pattern, Directory.GetFiles also returns files
                // whose extension begins with doc, such as .docx.
                string[] files = Directory.GetFiles(folder, "*.doc");
                
                foreach (string f in files)
                {
                    JobState state = JobState.Create(f);
                    states.Add(state);
                }
            }

            //Raise the event of submission - state changes.
            if (StateChange != null)
            {
                StatesChangedEventArgs args = new StatesChangedEventArgs();
                args.ChangeType = e.ChangeType;
                args.JobStates = states;
                StateChange(this, args);
            }
        }
    }
}
