using System.Drawing;
using System.Windows.Forms;

namespace TI
{
    partial class frmAbout
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private LinkLabel linkLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblName = new Label();
            linkLabel = new LinkLabel();
            SuspendLayout();
            // 
            // lblName
            // 
            lblName.Location = new Point(12, 9);
            lblName.Name = "lblName";
            lblName.Size = new Size(260, 30);
            lblName.TabIndex = 0;
            // 
            // linkLabel
            // 
            linkLabel.AutoSize = true;
            linkLabel.Location = new Point(12, 48);
            linkLabel.Name = "linkLabel";
            linkLabel.Size = new Size(160, 13);
            linkLabel.TabIndex = 1;
            linkLabel.TabStop = true;
            linkLabel.Text = "http://www.author-home.example/";
            linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);
            // 
            // frmAbout
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 75);
            Controls.Add(linkLabel);
            Controls.Add(lblName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            StartPosition = FormStartPosition.CenterParent;
            Text = "O programu";
            Load += new System.EventHandler(frmAbout_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
