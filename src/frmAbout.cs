/*
 * About dialog: on load it shows the application name and the assembly version, and a click on the
 * link label marks it visited and opens a fixed web page.
 */
using System;
using System.Windows.Forms;

namespace TI
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Specify that the link was visited.
            ((LinkLabel)sender).LinkVisited = true;

            // Navigate to a URL.
            System.Diagnostics.Process.Start("http://www.author-home.example/");
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            lblName.Text = "TI aplikace\n";
            lblName.Text += "Verze " + GetType().Assembly.GetName().Version;
        }
    }
}
