/*
 * Builds the login dialog's controls from its designer layout on construction.
 */
using System.Windows.Forms;

namespace TCPMessageServerDemo
{
    public partial class LoginForm : Form
    {
        public LoginForm()
        {
            InitializeComponent();
        }
    }
}
