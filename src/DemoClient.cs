/*
 * A Windows Forms window that drives one MessageClient on port 9897. The constructor attaches
 * handlers to the client's events and starts listening at once. Buttons send test messages,
 * broadcasts and files. The handlers show connection state, login prompts, incoming messages and
 * file-transfer progress in the list box, label and progress bar. Client events can arrive off the
 * UI thread, so most handlers re-enter themselves through Invoke before touching controls, and
 * AddToLog does the same for every log line. The send and stop buttons are enabled and disabled
 * only by the Connected and Disconnected handlers.
 */
using System;
using System.Windows.Forms;
using TCPMessageServer;
using Message = TCPMessageServer.Message;

namespace TCPMessageServerDemo
{
    public partial class DemoClient : Form
    {
        /// <summary>
        /// The single client owned by the form; every handler and button acts on this instance.
        /// </summary>
        private MessageClient _client;
        
        public DemoClient()
        {
            InitializeComponent();
            _client = new MessageClient(9897);
            _client.ClientIDChanged += new EventHandler(_client_ClientIDChanged);
            _client.Connected += new EventHandler(_client_Connected);
            _client.Disconnected += new EventHandler(_client_Disconnected);
            _client.MessageReceived += new MessageReceivedEventHandler(_client_MessageReceived);
            _client.OnError += new ErrorEventHandler(_client_OnError);
            _client.ClientLogin += new ClientLoginHandler(_client_ClientLogin);
            _client.ClientLoginFailed += new EventHandler(_client_ClientLoginFailed);
            _client.ClientLoginSuccess += new EventHandler(_client_ClientLoginSuccess);
            _client.FileReceive += new FileReceivedHandler(_client_FileReceive);
            _client.FileReceived += new FileReceivedHandler(_client_FileReceived);
            // Listening starts only after every handler is attached, so events raised from this
            // point on reach the form.
            _client.StartListening();
        }

        /// <summary>
        /// Progress handler. Once Received equals Total it hides the label and bar; otherwise it
        /// sizes the bar to Total and sets Value to Received. For example, Total 5000 and Received
        /// 2000 give Maximum 5000 and Value 2000.
        /// </summary>
        void _client_FileReceived(object sender, ReceiveFileEventArgs e)
        {
            if (this.InvokeRequired)
            {
                FileReceivedHandler callback = new FileReceivedHandler(_client_FileReceived);
                this.Invoke(callback, new object[] { sender, e });
                return;
            }

            if (e.Total == e.Received)
            {
                label1.Visible = false;
                progressBar1.Visible = false;
            }
            else
            {
                // Maximum is reassigned only when it differs, so it changes on the first report of
                // a transfer and stays fixed after that.
                if (progressBar1.Maximum != (int)e.Total)
                    progressBar1.Maximum = (int)e.Total;
                progressBar1.Value = (int)e.Received;
            }
        }

        /// <summary>
        /// Start-of-transfer handler: rewrites FileName on the event args the client passed in to a
        /// path under the client files folder, then shows the progress label and bar.
        /// </summary>
        void _client_FileReceive(object sender, ReceiveFileEventArgs e)
        {
            if (this.InvokeRequired)
            {
                FileReceivedHandler callback = new FileReceivedHandler(_client_FileReceive);
                this.Invoke(callback, new object[] { sender, e });
                return;
            }

            e.FileName = GetReceivePath(e.FileName);
            label1.Text = "Receiving File";
            label1.Visible = true;
            progressBar1.Visible = true;
        }

        /// <summary>
        /// GetFullPath resolves ".." segments first, so the prefix test sees the real destination.
        /// For example, "report.txt" stays as base plus "report.txt", while "..\..\x.txt" resolves
        /// outside base, fails the test, and falls back to base plus "x.txt".
        /// </summary>
        private static string GetReceivePath(string fileName)
        {
            const string baseFolder = @"C:\Projects\TCPMessageServer\Files\ClientFiles\";
            string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFolder, fileName));
            if (!target.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                target = System.IO.Path.Combine(baseFolder, System.IO.Path.GetFileName(fileName));
            return target;
        }

        void _client_ClientLoginSuccess(object sender, EventArgs e)
        {
            AddToLog("Succesfully Logged In");
        }

        void _client_ClientLoginFailed(object sender, EventArgs e)
        {
            AddToLog("Failed to Login");
        }

        /// <summary>
        /// Runs on the UI thread because it shows a modal dialog. Credentials are copied into e
        /// only when the user presses OK; otherwise e is left as it was. The dialog is disposed
        /// after either outcome.
        /// </summary>
        void _client_ClientLogin(object sender, ClientLoginArgs e)
        {
            if (this.InvokeRequired)
            {
                ClientLoginHandler callback = new ClientLoginHandler(_client_ClientLogin);
                this.Invoke(callback, new object[] { sender, e });
                return;
            }

            AddToLog("Login Required");
            LoginForm frmLogin = new LoginForm();
            if (frmLogin.ShowDialog(this) == DialogResult.OK)
            {
                e.Username = frmLogin.txtUsername.Text;
                e.Password = frmLogin.txtPassword.Text;
            }
            frmLogin.Dispose();
        }

        /// <summary>
        /// Every error is logged and Continue is set to true, whatever the error.
        /// </summary>
        void _client_OnError(object sender, ErrorEventArgs e)
        {
            AddToLog(string.Format("Error: {0}", e.Error.Message));
            e.Continue = true;
        }

        /// <summary>
        /// Control commands are acted on before logging. "CLEAR LOGS" empties the list and is then
        /// logged itself, so it becomes the first entry of the cleared list. Any other title is
        /// only logged.
        /// </summary>
        void _client_MessageReceived(object sender, Message message)
        {
            if (this.InvokeRequired)
            {
                MessageReceivedEventHandler callback = new MessageReceivedEventHandler(_client_MessageReceived);
                this.Invoke(callback, new object[] { sender, message });
                return;
            }

            if (message.Type == MessageType.ControlCommand)
            {
                switch (message.Title)
                {
                    case "CLEAR LOGS":
                        lstMessage.Items.Clear();
                        break;
                }
            }
            AddToLog(string.Format("{0} - {1} - {2}", message.Type.ToString(), message.Title, message.Contents));
        }

        void _client_Disconnected(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler callback = new EventHandler(_client_Disconnected);
                this.Invoke(callback, new object[] { sender, e });
                return;
            }

            btnStop.Enabled = false;
            btnStart.Enabled = true;
            btnBroadcast.Enabled = false;
            btnSendMessage.Enabled = false;
            btnSendFile.Enabled = false;
            AddToLog("Client Disconnected");
        }

        void _client_Connected(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler callback = new EventHandler(_client_Connected);
                this.Invoke(callback, new object[] { sender, e });
                return;
            }

            btnStart.Enabled = false;
            btnStop.Enabled = true;
            btnBroadcast.Enabled = true;
            btnSendMessage.Enabled = true;
            btnSendFile.Enabled = true;

            AddToLog("Client Connected");
        }

        void _client_ClientIDChanged(object sender, EventArgs e)
        {
            AddToLog(string.Format("New Client ID: {0}", _client.ClientID));
        }

        private delegate void LogHandler(string s);

        /// <summary>
        /// Adds the line and selects it, which keeps the newest entry in view. Callers such as the
        /// error and login-result handlers do not marshal, so this method switches to the UI thread
        /// itself.
        /// </summary>
        private void AddToLog(string s)
        {
            if(this.InvokeRequired)
            {
                LogHandler d = new LogHandler(AddToLog);
                this.Invoke(d, new object[]{s});
                return;
            }
            lstMessage.SelectedIndex = lstMessage.Items.Add(s);
        }

        /// <summary>
        /// Restarts listening and reapplies the checkbox to IgnoreBroadcasts; the buttons are
        /// switched later by the Connected handler, not here.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            _client.StartListening();
            _client.IgnoreBroadcasts = cbIgnoreBroadcast.Checked;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            _client.StopListening();
        }

        private void btnSendMessage_Click(object sender, EventArgs e)
        {
            _client.SendMessage(new Message("Hello Server", "Message Content", MessageType.TestConnection));
        }

        private void btnBroadcast_Click(object sender, EventArgs e)
        {
            _client.SendMessage(new Message("Hello Clients", string.Format("Message From {0}", _client.ClientID), MessageType.BroadcastMessage));
        }

        private void cbIgnoreBroadcast_CheckedChanged(object sender, EventArgs e)
        {
            _client.IgnoreBroadcasts = cbIgnoreBroadcast.Checked;
        }

        private void btnSendFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                _client.SendFile(openFileDialog1.FileName);
        }

        private void btnReceiveFile_Click(object sender, EventArgs e)
        {
            // Requests a fixed file name; progress then arrives through the FileReceive and
            // FileReceived handlers.
            _client.ReceiveFile("TestFile.docx");
        }

        /// <summary>
        /// The caption is the toggle state: it names the size the next click selects, so "Large
        /// Buffer" switches to Large and relabels the button "Small Buffer".
        /// </summary>
        private void btnBufferSize_Click(object sender, EventArgs e)
        {
            if (btnBufferSize.Text == "Large Buffer")
            {
                btnBufferSize.Text = "Small Buffer";
                _client.BufferSize = FileBufferSize.Large;
            }
            else
            {
                btnBufferSize.Text = "Large Buffer";
                _client.BufferSize = FileBufferSize.Small;
            }
        }
    }
}
