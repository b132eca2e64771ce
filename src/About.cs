/*
 * Shows a fixed dialog with Application.ProductName and ProductVersion in its title and label; OK
 * closes it.
 */
using System;
using System.Windows.Forms;

namespace InitiativeTracker
{
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            Text = "About " + Application.ProductName;
            lblProduct.Text = Application.ProductName + " " + Application.ProductVersion;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
