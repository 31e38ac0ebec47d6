/*
 * Builds the About dialog entirely in code. It has a label with the running assembly's version, a
 * link label that opens MainForm.WEB_URL when clicked, and an OK button whose DialogResult closes
 * the modal dialog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MyPlayer
{
    /// <summary>
    /// The About dialog: the program's name and version, a link to its web site and an OK button.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Label lName = new Label();
            // Version.ToString gives all four parts of the assembly version, for example 1.2.0.0.
            lName.Text = "MyPlayer " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lName.Location = new Point(12, 12);
            lName.AutoSize = true;
            LinkLabel llWeb = new LinkLabel();
            llWeb.Text = MainForm.WEB_URL;
            llWeb.Location = new Point(12, 40);
            llWeb.AutoSize = true;
            llWeb.LinkClicked += new LinkLabelLinkClickedEventHandler(llWeb_LinkClicked);
            Button bOk = new Button();
            bOk.Text = "OK";
            // Giving the button a DialogResult makes a click close a modal dialog with OK, with no
            // Click handler needed.
            bOk.DialogResult = DialogResult.OK;
            bOk.Location = new Point(197, 70);
            this.Controls.Add(lName);
            this.Controls.Add(llWeb);
            this.Controls.Add(bOk);
            // The same button serves as both accept and cancel, so Enter and Escape both close the
            // dialog with OK.
            this.AcceptButton = this.CancelButton = bOk;
            this.ClientSize = new Size(284, 105);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About MyPlayer";
        }

        private void llWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the same address that the label shows.
            Process.Start(MainForm.WEB_URL);
        }
    }
}
