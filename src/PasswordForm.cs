using System;
using System.Windows.Forms;

namespace ImageAcquisition
{
    public partial class PasswordForm : Form
    {
        /// <summary>
        /// The typed password, set only when OK is pressed.
        /// </summary>
        public string input_pass = "";

        public PasswordForm()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            input_pass = PasswordBox.Text;
            Close();
        }
    }
}
