/*
 * A dialog with a multiline box for rejection comments. OK closes it with DialogResult.OK, and the
 * caller reads Comments afterwards. There is no Cancel button; closing with the title bar's close
 * button gives DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Asks for the comments that are sent with a rejected job.
    /// </summary>
    public class FormComments : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox textboxComments;
        private Button buttonOK;

        public FormComments()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The rejection comments as typed.
        /// </summary>
        public string Comments
        {
            // Returned untrimmed, and it may be empty because OK does not check the text.
            get { return textboxComments.Text; }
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
            this.textboxComments = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Why is this job rejected? (returned for re-typing)";
            // 
            // textboxComments
            // 
            this.textboxComments.Location = new System.Drawing.Point(15, 28);
            this.textboxComments.Multiline = true;
            this.textboxComments.Name = "textboxComments";
            this.textboxComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textboxComments.Size = new System.Drawing.Size(360, 120);
            this.textboxComments.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(300, 158);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // FormComments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 193);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textboxComments);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormComments";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rejection Comments";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
