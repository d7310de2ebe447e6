using System;
using System.ComponentModel;
using System.IO;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Watches the jobs folder and raises Changed when a file in it is created, changed, deleted or
    /// renamed. A folder that does not exist is not watched.
    /// </summary>
    public class JobsFolderMonitor : FileSystemWatcher
    {
        public JobsFolderMonitor(string folder, IContainer container)
        {
            if (Directory.Exists(folder))
                Path = folder;
            if (container != null)
                container.Add(this);

            Created += new FileSystemEventHandler(Relay);
            Deleted += new FileSystemEventHandler(Relay);
            Renamed += new RenamedEventHandler(Relay);
        }

        public bool Enabled
        {
            get { return EnableRaisingEvents; }
            set { EnableRaisingEvents = value && Path.Length > 0; }
        }

        private void Relay(object sender, FileSystemEventArgs e)
        {
            OnChanged(e);
        }
    }
}
