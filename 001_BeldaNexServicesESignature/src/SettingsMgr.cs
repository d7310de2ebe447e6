/*
 * Keeps the e-signature service settings and stores them as XML in config.xml, in a "BeldaNex
 * ESignature" folder under Program Files. The constructor is private, so Load is the only way to
 * get an instance. Load returns the deserialized file when it exists and a default instance
 * otherwise. Save and Dispose both overwrite that file with the current property values, so a
 * using block writes back any changes on exit. Load, Save and the LocalDirectory getter each
 * create the folder when it is missing.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BeldaNex.Services.ESignature
{
    [Serializable]
    public class  SettingsMgr:IDisposable 
    {
        const string configName = "config.xml";
        static Environment.SpecialFolder sf = Environment.SpecialFolder.ProgramFiles;
        private static string folderName = "BeldaNex ESignature";

        /// <summary>
        /// Starts as the same Program Files folder that holds config.xml. A value read from the
        /// file replaces it during deserialization.
        /// </summary>
        private string localDirectory = System.IO.Path.Combine(Environment.GetFolderPath(sf), folderName);
        private IntervalTypes interval = IntervalTypes.interval;
        private ESignUserList userList = new ESignUserList();

        private SignatureLocations sigLocation = SignatureLocations.end;
        private TimeSpan intervalSpan = new TimeSpan(0,1,0,0);
        private DateTime intervalTime = DateTime.Now;
        private long intervalTicks = new TimeSpan(0,1,0,0).Ticks;
        private string sigBookmark = "";
        private string jobsFolder = "";

        private SettingsMgr(){ }

        #region public properties

        public SignatureLocations SignatureLocation
        {
            get { return sigLocation; }
            set { sigLocation = value; }
        }

        public string SignatureBookmark
        {
            get { return sigBookmark; }
            set { sigBookmark = value; }
        }

        public IntervalTypes IntervalType
        {
            get { return interval; }
            set { interval = value; }
        }
        /// <summary>
        /// XmlSerializer does not write a TimeSpan's value, so the span is stored only through
        /// IntervalTicks, and both properties share the one tick field. For example, one hour is
        /// 36,000,000,000 ticks.
        /// </summary>
        [XmlIgnore]
        public TimeSpan IntervalSpan
        {
            get { return new TimeSpan(intervalTicks); } 
            set { intervalTicks = value.Ticks; }
        }
        
        public long IntervalTicks 
        {
            get { return intervalTicks; }
            set { intervalTicks = value; }
        }

        public DateTime IntervalTime
        {
            get { return intervalTime; }
            set { intervalTime = value; }
        }

        public string LocalDirectory
        {
            get 
            {
                // Any read creates the folder when it is missing. The serializer also reads this
                // property when saving, so a save can create a folder at whatever path was set.
                if (!Directory.Exists(localDirectory))
                {
                    Directory.CreateDirectory(localDirectory);
                }
                return localDirectory; 
            }
            set { localDirectory = value; }
        }

        public ESignUserList Users
        {
            get { return userList; }
            set { userList = value; }
        }

        public string JobsFolder
        {
            get { return jobsFolder; }
            set { jobsFolder = value; }
        }
 
        #endregion

        #region static methods
        public static SettingsMgr Load()
        {
            string directory = Path.Combine(Environment.GetFolderPath(sf), folderName);
            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
            string filename = Path.Combine(directory, configName);

            SettingsMgr output = null;

            // Without the file, the caller gets the field defaults: signature at the end, a
            // one-hour interval and an empty user list.
            if (File.Exists(filename))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SettingsMgr));

                using (FileStream fs = File.OpenRead(filename))
                {
                    output = (SettingsMgr)serializer.Deserialize(fs);
                }
            }
            else
            {
                //create a new list
                output = new SettingsMgr();
            }

            return output;
        }

        #endregion

        #region public methods

        public void Save()
        {
            SaveSettings();
        }
        #endregion

        #region private methods
        private void SaveSettings()
        {
            //check for directory
            string directory = Path.Combine(Environment.GetFolderPath(sf), folderName);
            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
            //check for filename
            string filename = Path.Combine(directory, configName);

            //open serializer
            XmlSerializer serializer = new XmlSerializer(typeof(SettingsMgr));

            // FileMode.Create truncates an existing file, so the new XML fully replaces the old
            // content. The UTF8Encoding built with no arguments writes no byte-order mark.
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                using (XmlTextWriter writer = new XmlTextWriter(fs, new UTF8Encoding()))
                {
                    serializer.Serialize(writer, this);
                }
            }
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Every disposed instance rewrites config.xml, even with no changes, and a failed write
        /// throws out of Dispose.
        /// </summary>
        public void Dispose()
        {
            SaveSettings();
        }
        #endregion
    }
}
