using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TCPMessageServer
{
    public delegate void MessageReceivedEventHandler(object sender, Message message);
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
    public delegate void ClientLoginHandler(object sender, ClientLoginArgs e);
    public delegate void FileReceivedHandler(object sender, ReceiveFileEventArgs e);

    // Each size is the chunk size in bytes of the file transfers that start after it is set.
    public enum FileBufferSize
    {
        Small = 4096,
        Large = 65536
    }

    public class ErrorEventArgs : EventArgs
    {
        public Exception Error { get; set; }
        // Set by a handler to keep listening after the error.
        public bool Continue { get; set; }
    }

    public class ClientLoginArgs : EventArgs
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class ReceiveFileEventArgs : EventArgs
    {
        // A FileReceive handler may change it to choose where the file is written.
        public string FileName { get; set; }
        public long Total { get; set; }
        public long Received { get; set; }
    }

    public class MessageClient
    {
        private readonly int _port;
        // Events are raised through the context that was current when the client was made (the
        // form's), with Send, so that a handler's changes to its args are seen when it returns.
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private readonly object _sendLock = new object();
        private volatile TcpClient _tcp;
        private FileStream _file;
        private ReceiveFileEventArgs _fileArgs;

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler ClientIDChanged;
        public event EventHandler ClientLoginSuccess;
        public event EventHandler ClientLoginFailed;
        public event ClientLoginHandler ClientLogin;
        public event MessageReceivedEventHandler MessageReceived;
        public event ErrorEventHandler OnError;
        public event FileReceivedHandler FileReceive;
        public event FileReceivedHandler FileReceived;

        public int ClientID { get; private set; }
        public bool IgnoreBroadcasts { get; set; }
        public FileBufferSize BufferSize { get; set; } = FileBufferSize.Small;

        public MessageClient(int port)
        {
            _port = port;
        }

        // Connects to the server on this machine and reads on a background thread until
        // StopListening or the end of the connection.
        public void StartListening()
        {
            TcpClient tcp = new TcpClient();
            _tcp = tcp;
            new Thread(() => Listen(tcp)) { IsBackground = true }.Start();
        }

        // Closes the connection; the reading thread then ends by itself.
        public void StopListening()
        {
            TcpClient tcp = _tcp;
            _tcp = null;
            if (tcp != null)
                tcp.Close();
        }

        public void SendMessage(Message message)
        {
            Send(new[] { message });
        }

        public void SendFile(string path)
        {
            Send(Message.FromFile(path, (int)BufferSize));
        }

        public void ReceiveFile(string fileName)
        {
            SendMessage(new Message(fileName, ((int)BufferSize).ToString(), MessageType.FileRequest));
        }

        private void Send(IEnumerable<Message> messages)
        {
            try
            {
                foreach (Message message in messages)
                {
                    TcpClient tcp = _tcp;
                    if (tcp == null || !tcp.Connected)
                        throw new InvalidOperationException("Not connected to the server");
                    lock (_sendLock)
                        message.Write(tcp.GetStream());
                }
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        private void Listen(TcpClient tcp)
        {
            bool connected = false;
            try
            {
                tcp.Connect(IPAddress.Loopback, _port);
                connected = true;
                Raise(() => Connected?.Invoke(this, EventArgs.Empty));
                BinaryReader reader = new BinaryReader(tcp.GetStream());
                while (Handle(Message.Read(reader)))
                {
                }
            }
            catch (Exception ex)
            {
                // StopListening closes the connection under the read: a deliberate stop is no error.
                if (_tcp == tcp)
                    Error(ex);
            }
            if (_tcp == tcp)
                _tcp = null;
            tcp.Close();
            if (connected)
                Raise(() => Disconnected?.Invoke(this, EventArgs.Empty));
        }

        // Returns false when the server ends the connection after the message.
        private bool Handle(Message message)
        {
            switch (message.Type)
            {
                case MessageType.Login:
                    ClientLoginArgs login = new ClientLoginArgs();
                    Raise(() => ClientLogin?.Invoke(this, login));
                    SendMessage(new Message(login.Username, login.Password, MessageType.Login));
                    break;
                case MessageType.LoginSuccess:
                    Raise(() => ClientLoginSuccess?.Invoke(this, EventArgs.Empty));
                    break;
                case MessageType.LoginFailed:
                    Raise(() => ClientLoginFailed?.Invoke(this, EventArgs.Empty));
                    return false;
                case MessageType.ClientID:
                    ClientID = int.Parse(message.Contents);
                    Raise(() => ClientIDChanged?.Invoke(this, EventArgs.Empty));
                    break;
                case MessageType.Error:
                    Error(new Exception(message.Contents));
                    break;
                case MessageType.File:
                case MessageType.FileChunk:
                    try
                    {
                        ReceiveFilePart(message);
                    }
                    catch (Exception ex)
                    {
                        if (_file != null)
                            _file.Close();
                        _file = null;
                        Error(ex);
                    }
                    break;
                case MessageType.BroadcastMessage when IgnoreBroadcasts:
                    break;
                default:
                    Raise(() => MessageReceived?.Invoke(this, message));
                    break;
            }
            return true;
        }

        private void ReceiveFilePart(Message message)
        {
            byte[] bytes = new byte[0];
            if (message.Type == MessageType.File)
            {
                _fileArgs = new ReceiveFileEventArgs { FileName = message.Title, Total = long.Parse(message.Contents) };
                Raise(() => FileReceive?.Invoke(this, _fileArgs));
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_fileArgs.FileName)));
                _file = File.Create(_fileArgs.FileName);
                // An empty file has no chunks: it is complete at once.
                if (_fileArgs.Total > 0)
                    return;
            }
            else if (_file == null)
                return; // the rest of a file that could not be written
            else
                bytes = Convert.FromBase64String(message.Contents);
            _file.Write(bytes, 0, bytes.Length);
            _fileArgs.Received += bytes.Length;
            if (_fileArgs.Received >= _fileArgs.Total)
            {
                _file.Close();
                _file = null;
            }
            Raise(() => FileReceived?.Invoke(this, _fileArgs));
        }

        // The client keeps listening after an error only when the handler sets Continue.
        private void Error(Exception error)
        {
            ErrorEventArgs e = new ErrorEventArgs { Error = error };
            Raise(() => OnError?.Invoke(this, e));
            if (!e.Continue)
                StopListening();
        }

        private void Raise(Action raise)
        {
            if (_context == null)
                raise();
            else
                _context.Send(delegate { raise(); }, null);
        }
    }
}
