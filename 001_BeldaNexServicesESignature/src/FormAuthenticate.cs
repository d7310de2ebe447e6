/*
 * Fills a drop-down from the stored users and preselects the first one, then on OK checks the
 * entered password with the job service. Only a successful check stores the chosen user as the
 * current authenticated user and closes the dialog with OK. Cancel closes it through CancelButton
 * and leaves the current user unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Asks which stored user is working and checks the password with the job service.
    /// </summary>
    public class FormAuthenticate : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private ComboBox comboboxUsers;
        private TextBox textboxPassword;
        private Button buttonOK;
        private Button buttonCancel;

        public FormAuthenticate()
        {
            InitializeComponent();
            // The settings are disposed as soon as the users have been copied, so the combo box
            // keeps the user objects themselves.
            using (SettingsMgr settings = SettingsMgr.Load())
            {
                foreach (ESignUser user in settings.Users)
                {
                    comboboxUsers.Items.Add(user);
                }
            }
            // With no stored users nothing is selected, and OK then asks the user to choose one.
            if (comboboxUsers.Items.Count > 0)
            {
                comboboxUsers.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// On success the chosen user becomes the authenticated user and the dialog closes with OK;
        /// otherwise it says why and stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            ESignUser user = comboboxUsers.SelectedItem as ESignUser;
            // An empty password is rejected before any service call is made.
            if (user == null || textboxPassword.Text.Length == 0)
            {
                MessageBox.Show("Please choose a user and enter the password.", Text);
                return;
            }

            bool isValid = false;
            try
            {
                // If the call throws, ESignService has already passed the exception to its
                // loggers; here it is reported as a check failure, not as a wrong password.
                isValid = ESignService.Authenticate(user.UserId, textboxPassword.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("The password could not be checked with the job service.", Text);
                return;
            }

            if (!isValid)
            {
                MessageBox.Show("The user id and password do not match.", Text);
                // Selecting the password text lets the user retype it without clearing the box
                // first.
                textboxPassword.SelectAll();
                return;
            }

            // Set before closing, so code that sees OK returned from ShowDialog finds this user
            // already current.
            AuthenticationContext.Current = user;
            // buttonOK has no DialogResult of its own, so the dialog closes only here or through
            // Cancel.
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboboxUsers = new System.Windows.Forms.ComboBox();
            this.textboxPassword = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "User:";
            // 
            // comboboxUsers
            // 
            this.comboboxUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxUsers.FormattingEnabled = true;
            this.comboboxUsers.Location = new System.Drawing.Point(80, 12);
            this.comboboxUsers.Name = "comboboxUsers";
            this.comboboxUsers.Size = new System.Drawing.Size(220, 21);
            this.comboboxUsers.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password:";
            // 
            // textboxPassword
            // 
            this.textboxPassword.Location = new System.Drawing.Point(80, 42);
            this.textboxPassword.Name = "textboxPassword";
            this.textboxPassword.Size = new System.Drawing.Size(220, 20);
            this.textboxPassword.TabIndex = 3;
            this.textboxPassword.UseSystemPasswordChar = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(144, 76);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(225, 76);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormAuthenticate
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(314, 111);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textboxPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboboxUsers);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAuthenticate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Authenticate";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
