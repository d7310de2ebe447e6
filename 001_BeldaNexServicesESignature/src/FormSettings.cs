/*
 * Loads the settings once into a field and copies the users, synchronization choice and signature
 * location into the controls. Add and Remove change only the list box. On OK the stored user list
 * is rebuilt from the list box, the other values are read back from the controls, and the settings
 * are saved. Cancel closes through DialogResult.Cancel without saving, so any edits in the
 * controls are dropped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Edits the stored users, the synchronization interval and the signature location. OK saves
    /// them; Cancel keeps the settings as they were.
    /// </summary>
    public class FormSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// The one instance loaded in the constructor and written back by OK.
        /// </summary>
        private SettingsMgr settings = null;

        private System.ComponentModel.IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabPageGeneral;
        private TabPage tabPageUsers;
        private GroupBox groupBoxSync;
        private RadioButton radioInterval;
        private NumericUpDown numericMinutes;
        private Label labelMinutes;
        private RadioButton radioDaily;
        private DateTimePicker dateTimeDaily;
        private GroupBox groupBoxSignature;
        private RadioButton radioEnd;
        private RadioButton radioBookmark;
        private ListBox listboxUsers;
        private Label labelName;
        private TextBox textboxName;
        private Label labelUserId;
        private TextBox textboxUserId;
        private Label labelObjectId;
        private TextBox textboxObjectId;
        private Label labelSubscriberId;
        private TextBox textboxSubscriberId;
        private Button buttonAdd;
        private Button buttonRemove;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Opens on the General page.
        /// </summary>
        public FormSettings() : this(0) { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="page">The page shown first: 0 the interval and signature, 1 the users.</param>
        public FormSettings(int page)
        {
            InitializeComponent();
            settings = SettingsMgr.Load();
            tabControl1.SelectedIndex = page;

            foreach (ESignUser user in settings.Users)
            {
                listboxUsers.Items.Add(user);
            }
            // If the stored type matches neither value, neither radio button is checked, and OK
            // then saves interval because radioDaily is unchecked.
            radioInterval.Checked = settings.IntervalType == IntervalTypes.interval;
            radioDaily.Checked = settings.IntervalType == IntervalTypes.daily;
            // Clamps the stored minutes into the spinner's 1 to 1440 range, because
            // NumericUpDown.Value throws outside Minimum..Maximum; for example, a span of 0
            // minutes shows 1, and a span of two days (2880 minutes) shows 1440.
            numericMinutes.Value = Math.Max(numericMinutes.Minimum, Math.Min(numericMinutes.Maximum, (decimal)settings.IntervalSpan.TotalMinutes));
            dateTimeDaily.Value = settings.IntervalTime;
            // As with the interval, if neither button is checked, OK saves end because
            // radioBookmark is unchecked.
            radioEnd.Checked = settings.SignatureLocation == SignatureLocations.end;
            radioBookmark.Checked = settings.SignatureLocation == SignatureLocations.bookmark;
        }

        /// <summary>
        /// A user needs a user id and a numeric object id; a subscriber id that is not a number is
        /// taken as 0.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            int objectId = 0;
            int subscriberId = 0;

            if (textboxUserId.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter the user id.", Text);
                return;
            }
            if (!int.TryParse(textboxObjectId.Text.Trim(), out objectId))
            {
                MessageBox.Show("The object id must be a number.", Text);
                return;
            }
            // A failed parse leaves subscriberId at 0, so "abc" or a blank box gives 0.
            int.TryParse(textboxSubscriberId.Text.Trim(), out subscriberId);

            ESignUser user = new ESignUser();
            user.Name = textboxName.Text.Trim();
            user.UserId = textboxUserId.Text.Trim();
            user.ObjectId = objectId;
            user.SubscriberId = subscriberId;
            // Only the list box changes here; nothing is stored until OK. Duplicate user ids are
            // not checked, so the same id can be added twice.
            listboxUsers.Items.Add(user);

            // The fields are cleared only after a successful add; after a validation message they
            // keep their text.
            textboxName.Text = "";
            textboxUserId.Text = "";
            textboxObjectId.Text = "";
            textboxSubscriberId.Text = "";
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // With nothing selected, the click does nothing.
            if (listboxUsers.SelectedItem != null)
            {
                listboxUsers.Items.Remove(listboxUsers.SelectedItem);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Clearing first and then adding in list order makes the stored users match the list
            // box exactly, including removals and order.
            settings.Users.Clear();
            foreach (ESignUser user in listboxUsers.Items)
            {
                settings.Users.Add(user);
            }
            settings.IntervalType = radioDaily.Checked ? IntervalTypes.daily : IntervalTypes.interval;
            // The spinner's value is saved even when daily is chosen; for example, 90 gives a
            // 90-minute span.
            settings.IntervalSpan = TimeSpan.FromMinutes((double)numericMinutes.Value);
            // The picker's full DateTime is stored, date part included, even though only the time
            // is shown.
            settings.IntervalTime = dateTimeDaily.Value;
            settings.SignatureLocation = radioBookmark.Checked ? SignatureLocations.bookmark : SignatureLocations.end;
            settings.Save();

            // buttonOK has no DialogResult of its own, so the handler sets it after saving.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPageUsers = new System.Windows.Forms.TabPage();
            this.groupBoxSync = new System.Windows.Forms.GroupBox();
            this.radioInterval = new System.Windows.Forms.RadioButton();
            this.numericMinutes = new System.Windows.Forms.NumericUpDown();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.radioDaily = new System.Windows.Forms.RadioButton();
            this.dateTimeDaily = new System.Windows.Forms.DateTimePicker();
            this.groupBoxSignature = new System.Windows.Forms.GroupBox();
            this.radioEnd = new System.Windows.Forms.RadioButton();
            this.radioBookmark = new System.Windows.Forms.RadioButton();
            this.listboxUsers = new System.Windows.Forms.ListBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textboxName = new System.Windows.Forms.TextBox();
            this.labelUserId = new System.Windows.Forms.Label();
            this.textboxUserId = new System.Windows.Forms.TextBox();
            this.labelObjectId = new System.Windows.Forms.Label();
            this.textboxObjectId = new System.Windows.Forms.TextBox();
            this.labelSubscriberId = new System.Windows.Forms.Label();
            this.textboxSubscriberId = new System.Windows.Forms.TextBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageUsers.SuspendLayout();
            this.groupBoxSync.SuspendLayout();
            this.groupBoxSignature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageGeneral);
            this.tabControl1.Controls.Add(this.tabPageUsers);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(396, 260);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.groupBoxSync);
            this.tabPageGeneral.Controls.Add(this.groupBoxSignature);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(388, 234);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tabPageUsers
            // 
            this.tabPageUsers.Controls.Add(this.listboxUsers);
            this.tabPageUsers.Controls.Add(this.labelName);
            this.tabPageUsers.Controls.Add(this.textboxName);
            this.tabPageUsers.Controls.Add(this.labelUserId);
            this.tabPageUsers.Controls.Add(this.textboxUserId);
            this.tabPageUsers.Controls.Add(this.labelObjectId);
            this.tabPageUsers.Controls.Add(this.textboxObjectId);
            this.tabPageUsers.Controls.Add(this.labelSubscriberId);
            this.tabPageUsers.Controls.Add(this.textboxSubscriberId);
            this.tabPageUsers.Controls.Add(this.buttonAdd);
            this.tabPageUsers.Controls.Add(this.buttonRemove);
            this.tabPageUsers.Location = new System.Drawing.Point(4, 22);
            this.tabPageUsers.Name = "tabPageUsers";
            this.tabPageUsers.Size = new System.Drawing.Size(388, 234);
            this.tabPageUsers.TabIndex = 1;
            this.tabPageUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUsers.Text = "Users";
            this.tabPageUsers.UseVisualStyleBackColor = true;
            // 
            // groupBoxSync
            // 
            this.groupBoxSync.Controls.Add(this.radioInterval);
            this.groupBoxSync.Controls.Add(this.numericMinutes);
            this.groupBoxSync.Controls.Add(this.labelMinutes);
            this.groupBoxSync.Controls.Add(this.radioDaily);
            this.groupBoxSync.Controls.Add(this.dateTimeDaily);
            this.groupBoxSync.Location = new System.Drawing.Point(6, 6);
            this.groupBoxSync.Name = "groupBoxSync";
            this.groupBoxSync.Size = new System.Drawing.Size(376, 86);
            this.groupBoxSync.TabIndex = 0;
            this.groupBoxSync.Text = "Synchronization";
            // 
            // radioInterval
            // 
            this.radioInterval.Location = new System.Drawing.Point(12, 22);
            this.radioInterval.Name = "radioInterval";
            this.radioInterval.Size = new System.Drawing.Size(70, 17);
            this.radioInterval.TabIndex = 0;
            this.radioInterval.Text = "Every";
            this.radioInterval.UseVisualStyleBackColor = true;
            // 
            // numericMinutes
            // 
            this.numericMinutes.Location = new System.Drawing.Point(90, 20);
            this.numericMinutes.Name = "numericMinutes";
            this.numericMinutes.Size = new System.Drawing.Size(60, 20);
            this.numericMinutes.TabIndex = 1;
            this.numericMinutes.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numericMinutes.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericMinutes.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // labelMinutes
            // 
            this.labelMinutes.Location = new System.Drawing.Point(156, 22);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(60, 17);
            this.labelMinutes.TabIndex = 2;
            this.labelMinutes.Text = "minutes";
            // 
            // radioDaily
            // 
            this.radioDaily.Location = new System.Drawing.Point(12, 52);
            this.radioDaily.Name = "radioDaily";
            this.radioDaily.Size = new System.Drawing.Size(70, 17);
            this.radioDaily.TabIndex = 3;
            this.radioDaily.Text = "Daily at";
            this.radioDaily.UseVisualStyleBackColor = true;
            // 
            // dateTimeDaily
            // 
            this.dateTimeDaily.Location = new System.Drawing.Point(90, 50);
            this.dateTimeDaily.Name = "dateTimeDaily";
            this.dateTimeDaily.Size = new System.Drawing.Size(100, 20);
            this.dateTimeDaily.TabIndex = 4;
            this.dateTimeDaily.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimeDaily.ShowUpDown = true;
            // 
            // groupBoxSignature
            // 
            this.groupBoxSignature.Controls.Add(this.radioEnd);
            this.groupBoxSignature.Controls.Add(this.radioBookmark);
            this.groupBoxSignature.Location = new System.Drawing.Point(6, 98);
            this.groupBoxSignature.Name = "groupBoxSignature";
            this.groupBoxSignature.Size = new System.Drawing.Size(376, 76);
            this.groupBoxSignature.TabIndex = 1;
            this.groupBoxSignature.Text = "Signature location";
            // 
            // radioEnd
            // 
            this.radioEnd.Location = new System.Drawing.Point(12, 22);
            this.radioEnd.Name = "radioEnd";
            this.radioEnd.Size = new System.Drawing.Size(350, 17);
            this.radioEnd.TabIndex = 0;
            this.radioEnd.Text = "At the end of the document";
            this.radioEnd.UseVisualStyleBackColor = true;
            // 
            // radioBookmark
            // 
            this.radioBookmark.Location = new System.Drawing.Point(12, 46);
            this.radioBookmark.Name = "radioBookmark";
            this.radioBookmark.Size = new System.Drawing.Size(350, 17);
            this.radioBookmark.TabIndex = 1;
            this.radioBookmark.Text = "At bookmark ESignature1 (ESignature2 for a second signer)";
            this.radioBookmark.UseVisualStyleBackColor = true;
            // 
            // listboxUsers
            // 
            this.listboxUsers.Location = new System.Drawing.Point(6, 6);
            this.listboxUsers.Name = "listboxUsers";
            this.listboxUsers.Size = new System.Drawing.Size(200, 212);
            this.listboxUsers.TabIndex = 0;
            this.listboxUsers.FormattingEnabled = true;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(214, 6);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(168, 15);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Name:";
            // 
            // textboxName
            // 
            this.textboxName.Location = new System.Drawing.Point(214, 22);
            this.textboxName.Name = "textboxName";
            this.textboxName.Size = new System.Drawing.Size(168, 20);
            this.textboxName.TabIndex = 2;
            // 
            // labelUserId
            // 
            this.labelUserId.Location = new System.Drawing.Point(214, 48);
            this.labelUserId.Name = "labelUserId";
            this.labelUserId.Size = new System.Drawing.Size(168, 15);
            this.labelUserId.TabIndex = 3;
            this.labelUserId.Text = "User Id:";
            // 
            // textboxUserId
            // 
            this.textboxUserId.Location = new System.Drawing.Point(214, 64);
            this.textboxUserId.Name = "textboxUserId";
            this.textboxUserId.Size = new System.Drawing.Size(168, 20);
            this.textboxUserId.TabIndex = 4;
            // 
            // labelObjectId
            // 
            this.labelObjectId.Location = new System.Drawing.Point(214, 90);
            this.labelObjectId.Name = "labelObjectId";
            this.labelObjectId.Size = new System.Drawing.Size(168, 15);
            this.labelObjectId.TabIndex = 5;
            this.labelObjectId.Text = "Object Id:";
            // 
            // textboxObjectId
            // 
            this.textboxObjectId.Location = new System.Drawing.Point(214, 106);
            this.textboxObjectId.Name = "textboxObjectId";
            this.textboxObjectId.Size = new System.Drawing.Size(168, 20);
            this.textboxObjectId.TabIndex = 6;
            // 
            // labelSubscriberId
            // 
            this.labelSubscriberId.Location = new System.Drawing.Point(214, 132);
            this.labelSubscriberId.Name = "labelSubscriberId";
            this.labelSubscriberId.Size = new System.Drawing.Size(168, 15);
            this.labelSubscriberId.TabIndex = 7;
            this.labelSubscriberId.Text = "Subscriber Id:";
            // 
            // textboxSubscriberId
            // 
            this.textboxSubscriberId.Location = new System.Drawing.Point(214, 148);
            this.textboxSubscriberId.Name = "textboxSubscriberId";
            this.textboxSubscriberId.Size = new System.Drawing.Size(168, 20);
            this.textboxSubscriberId.TabIndex = 8;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(214, 180);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(80, 23);
            this.buttonAdd.TabIndex = 9;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(302, 180);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(80, 23);
            this.buttonRemove.TabIndex = 10;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(252, 282);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(333, 282);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormSettings
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(420, 317);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BeldaNex ESignature Settings";
            this.TopMost = true;
            this.tabControl1.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageUsers.ResumeLayout(false);
            this.tabPageUsers.PerformLayout();
            this.groupBoxSync.ResumeLayout(false);
            this.groupBoxSync.PerformLayout();
            this.groupBoxSignature.ResumeLayout(false);
            this.groupBoxSignature.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMinutes)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
