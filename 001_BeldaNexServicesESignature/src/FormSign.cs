/*
 * Shows the sign request dialog and turns the user's choice into an ESignRequestResult. Skip and
 * Reject close the dialog at once. Sign closes it only when the typed user id matches the
 * authenticated user in AuthenticationContext, and the first such match also stores the id in
 * SignatureSession, which later dialogs use to prefill the box. ShowDialog(bool) then asks for
 * rejection comments, or asks whether to save a skipped document remotely.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Prompts the user to sign a document before returning any changes made.
    /// </summary>
    public class FormSign : System.Windows.Forms.Form
    {
        /// <summary>
        /// These three hold the choice made by the button handlers until ShowDialog(bool) copies
        /// them into the result.
        /// </summary>
        private string user_id = "";
        private SignatureResult sigResult = SignatureResult.None;
        private ApprovalType approvalType = ApprovalType.Approved;

        private System.ComponentModel.IContainer components = null;
        private ImageList imageList1;
        private PictureBox pictureBox1;
        private Label label1;
        private Button buttonSkip;
        private Button buttonSign;
        private ComboBox comboboxApproval;
        private Button buttonReject;
        private TextBox textboxUserId;
        private Label label2;
        private Label label3;
        private string filepath = "";

        /// <summary>
        /// Constructor   
        /// </summary>
        /// <param name="filepath">Path to the file that will be included in the dialog box.</param>
        public FormSign(string filepath) : this (filepath, "") { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="filepath">Path to the file that will be included in the dialog box.</param>
        /// <param name="userId">First guess at a user id, if prompting for user credentials.</param>
        public FormSign(string filepath, string userId)
        {
            InitializeComponent();
            user_id = userId;
            this.filepath = filepath;
            comboboxApproval.SelectedIndex = 0;
            // SelectedIndex 0 is the plain Approved item. A user id already stored in the session
            // replaces the caller's guess.
            textboxUserId.Text = SignatureSession.UserId == "" ? userId : SignatureSession.UserId;
        }

        /// <summary>
        /// Skip and Reject need no authentication; they record whatever id is in the box.
        /// </summary>
        private void buttonSkip_Click(object sender, EventArgs e)
        {
            sigResult = SignatureResult.Skipped;
            user_id = textboxUserId.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonReject_Click(object sender, EventArgs e)
        {
            sigResult = SignatureResult.Rejected;
            user_id = textboxUserId.Text;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// When the check fails, the dialog stays open so the user can correct the id.
        /// </summary>
        private void buttonSign_Click(object sender, EventArgs e)
        {
            if (IsAuthenticated())
            {
                sigResult = SignatureResult.Signed;
                approvalType = FindApprovalType();
                user_id = textboxUserId.Text;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// The typed id is trimmed before the comparison, so surrounding spaces still match. The
        /// session id is set only while it is blank, so it keeps the first signer's id until
        /// SignatureSession.Reset.
        /// </summary>
        private bool IsAuthenticated()
        {
            bool isAuth = false;
            string test = textboxUserId.Text.Trim();

            if (AuthenticationContext.Exists && AuthenticationContext.Current.UserId == test)
            {
                isAuth = true;
                if (SignatureSession.UserId == "")
                {
                    SignatureSession.SetId(test);
                }
            }
            else
            {
                MessageBox.Show("User id provided does not match that of the authenticated user.", "BeldaNex ESignature");
                isAuth = false;
            }

            return isAuth;
        }

        /// <summary>
        /// Matches on words in the item text rather than on the index. For example, "Approved With
        /// Reservations" lowercased contains "reservations" and gives ApprovedReservations, while
        /// plain "Approved" falls to the default.
        /// </summary>
        private ApprovalType FindApprovalType()
        {
            string approval = ((string)comboboxApproval.SelectedItem);
            ApprovalType type = ApprovalType.Approved;

            if (approval.Trim().ToLower().Contains("revisions"))
            {
                type = ApprovalType.ApprovedRevisions;
            }
            else if (approval.ToLower().Contains("reservations"))
            {
                type = ApprovalType.ApprovedReservations;
            }
            else if (approval.ToLower().Contains("corrections"))
            {
                type = ApprovalType.ApprovedCorrections;
            }
            else
            {
                type = ApprovalType.Approved;
            }

            return type;
        }

        /// <summary>
        /// Shows the sign dialog with extra functionality related to the sign form
        /// and how the user interacts with it.
        /// </summary>
        public ESignRequestResult ShowDialog(bool ontop)
        {
            // Reading Handle here creates the window handle if needed, before base.ShowDialog
            // displays the form.
            if (ontop)
            {
                Win32.BringToFront(this.Handle);
            }

            // Closing the dialog any way other than the three buttons leaves this default result,
            // with Signature None.
            ESignRequestResult result = new ESignRequestResult();

            if (base.ShowDialog() == DialogResult.OK)
            {
                result = new ESignRequestResult(filepath, user_id, sigResult, approvalType, "", false);

                // Comments are collected after the dialog closes and go into the result whatever
                // FormComments returned.
                if (sigResult == SignatureResult.Rejected)
                {
                    using (FormComments form = new FormComments())
                    {
                        form.ShowDialog();
                        result.RejectionComments = form.Comments;
                    }
                }

                // The remote-save question is asked only when the file still exists on disk.
                if (sigResult == SignatureResult.Skipped
                    && System.IO.File.Exists(filepath))
                {
                    string message = "You have chosen to skip this document.\nWould you like to save the changes made to this document remotely?";
                    string title = "Save changes remotely?";

                    if (MessageBox.Show(message, title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        result.SaveRemote = true;
                    }
                }
            }

            return result;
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

        /// <summary>
        /// The order of the approval items matters, because SelectedIndex 0 in the constructor
        /// selects "Approved". TopMost keeps the dialog above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSign));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSkip = new System.Windows.Forms.Button();
            this.buttonSign = new System.Windows.Forms.Button();
            this.comboboxApproval = new System.Windows.Forms.ComboBox();
            this.buttonReject = new System.Windows.Forms.Button();
            this.textboxUserId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BeldaNex.Services.ESignature.Properties.Resources.Esign_Normal;
            this.pictureBox1.Location = new System.Drawing.Point(13, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(62, 44);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(81, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(383, 55);
            this.label1.TabIndex = 1;
            this.label1.Text = "Skip:     Defers signing but allows for remote saves.\r\nReject:  Returns the job (w" +
                "ith comments) to be re-typed.\r\nSign:     Signs the document and returns any " +
                "changes.";
            // 
            // buttonSkip
            // 
            this.buttonSkip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSkip.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSkip.Image = global::BeldaNex.Services.ESignature.Properties.Resources.Defer_Normal;
            this.buttonSkip.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSkip.Location = new System.Drawing.Point(34, 202);
            this.buttonSkip.Name = "buttonSkip";
            this.buttonSkip.Size = new System.Drawing.Size(117, 49);
            this.buttonSkip.TabIndex = 2;
            this.buttonSkip.Text = "Skip";
            this.buttonSkip.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSkip.UseCompatibleTextRendering = true;
            this.buttonSkip.UseVisualStyleBackColor = true;
            this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
            // 
            // buttonSign
            // 
            this.buttonSign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSign.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSign.Image = global::BeldaNex.Services.ESignature.Properties.Resources.Accept_Button;
            this.buttonSign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSign.Location = new System.Drawing.Point(320, 202);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(117, 49);
            this.buttonSign.TabIndex = 3;
            this.buttonSign.Text = "Sign";
            this.buttonSign.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSign.UseCompatibleTextRendering = true;
            this.buttonSign.UseVisualStyleBackColor = true;
            this.buttonSign.Click += new System.EventHandler(this.buttonSign_Click);
            // 
            // comboboxApproval
            // 
            this.comboboxApproval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxApproval.FormattingEnabled = true;
            this.comboboxApproval.Items.AddRange(new object[] {
            "Approved",
            "Approved With Revisions",
            "Approved With Reservations",
            "Approved With Corrections"});
            this.comboboxApproval.Location = new System.Drawing.Point(34, 109);
            this.comboboxApproval.Name = "comboboxApproval";
            this.comboboxApproval.Size = new System.Drawing.Size(403, 21);
            this.comboboxApproval.TabIndex = 4;
            // 
            // buttonReject
            // 
            this.buttonReject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReject.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonReject.Image = global::BeldaNex.Services.ESignature.Properties.Resources.reject;
            this.buttonReject.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonReject.Location = new System.Drawing.Point(177, 202);
            this.buttonReject.Name = "buttonReject";
            this.buttonReject.Size = new System.Drawing.Size(117, 49);
            this.buttonReject.TabIndex = 5;
            this.buttonReject.Text = "  Reject";
            this.buttonReject.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonReject.UseCompatibleTextRendering = true;
            this.buttonReject.UseVisualStyleBackColor = true;
            this.buttonReject.Click += new System.EventHandler(this.buttonReject_Click);
            // 
            // textboxUserId
            // 
            this.textboxUserId.Location = new System.Drawing.Point(34, 159);
            this.textboxUserId.Name = "textboxUserId";
            this.textboxUserId.Size = new System.Drawing.Size(403, 20);
            this.textboxUserId.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 143);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "User Id:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(31, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(111, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Approval Designation:";
            // 
            // FormSign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 263);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textboxUserId);
            this.Controls.Add(this.buttonReject);
            this.Controls.Add(this.comboboxApproval);
            this.Controls.Add(this.buttonSign);
            this.Controls.Add(this.buttonSkip);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSign";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "eSign Request";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
