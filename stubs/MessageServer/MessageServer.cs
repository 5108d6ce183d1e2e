// A stand-in for the message server that the demo client talks to, which is not part of this
// project: a small console program that does the real work for the client's calls, on the
// loopback address only. Usage: MessageServer PORT FILES-FOLDER USER:PASSWORD [USER:PASSWORD ...]
// Each line typed on its console goes to every logged-in client as a control command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TCPMessageServer;

namespace MessageServerStub
{
    public class MessageServer
    {
        private readonly TcpListener _listener;
        private readonly string _folder;
        private readonly Dictionary<string, string> _users;
        private readonly List<Stream> _clients = new List<Stream>();
        private int _lastID;

        public static void Main(string[] args)
        {
            MessageServer server = new MessageServer(int.Parse(args[0]), args[1], args.Skip(2));
            string line;
            while ((line = Console.ReadLine()) != null)
                server.SendToAll(new Message(line, "", MessageType.ControlCommand), null);
            Thread.Sleep(Timeout.Infinite); // with no console, it serves until it is killed
        }

        public MessageServer(int port, string folder, IEnumerable<string> users)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
            _users = users.Select(pair => pair.Split(new[] { ':' }, 2)).ToDictionary(pair => pair[0], pair => pair[1]);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Console.WriteLine("Listening on {0}", _listener.LocalEndpoint);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
                _clients.ForEach(client => client.Close());
        }

        // Sends the message to every logged-in client but the sender.
        public void SendToAll(Message message, Stream sender)
        {
            Console.WriteLine("{0} to all: {1} - {2}", message.Type, message.Title, message.Contents);
            lock (_clients)
                foreach (Stream client in _clients.Where(client => client != sender))
                    Send(client, message);
        }

        private static void Send(Stream client, Message message)
        {
            lock (client)
                message.Write(client);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = _listener.AcceptTcpClient();
                    new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                Console.WriteLine("Stopped listening");
            }
        }

        private void Serve(TcpClient tcp)
        {
            Stream client = tcp.GetStream();
            BinaryReader reader = new BinaryReader(client);
            int id = 0;
            try
            {
                Console.WriteLine("New connection: asking for a login");
                Send(client, new Message("Login", "", MessageType.Login));
                Message login = Message.Read(reader);
                string password;
                if (!_users.TryGetValue(login.Title, out password) || password != login.Contents)
                {
                    Console.WriteLine("Login refused for '{0}'", login.Title);
                    Send(client, new Message("Login", "Failed", MessageType.LoginFailed));
                    return;
                }
                id = Interlocked.Increment(ref _lastID);
                Send(client, new Message("Login", "Success", MessageType.LoginSuccess));
                Send(client, new Message("ClientID", id.ToString(), MessageType.ClientID));
                lock (_clients)
                    _clients.Add(client);
                Console.WriteLine("'{0}' logged in as client {1}", login.Title, id);
                FileStream file = null;
                long left = 0;
                int chunkSize = 0;
                while (true)
                {
                    Message message = Message.Read(reader);
                    switch (message.Type)
                    {
                        case MessageType.TestConnection:
                            Console.WriteLine("Client {0}: {1} - {2}", id, message.Title, message.Contents);
                            Send(client, new Message("Received: " + message.Title, message.Contents, MessageType.TestConnection));
                            break;
                        case MessageType.BroadcastMessage:
                            SendToAll(message, client);
                            break;
                        case MessageType.File:
                            file = File.Create(Path.Combine(_folder, Path.GetFileName(message.Title)));
                            left = long.Parse(message.Contents);
                            chunkSize = 0;
                            break;
                        case MessageType.FileChunk:
                            byte[] bytes = Convert.FromBase64String(message.Contents);
                            file.Write(bytes, 0, bytes.Length);
                            left -= bytes.Length;
                            chunkSize = Math.Max(chunkSize, bytes.Length);
                            break;
                        case MessageType.FileRequest:
                            SendFile(client, id, message.Title, int.Parse(message.Contents));
                            break;
                    }
                    if (file != null && left == 0)
                    {
                        Console.WriteLine("Client {0}: took {1} in chunks of {2} bytes", id, file.Name, chunkSize);
                        file.Close();
                        file = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Client {0} gone: {1}", id, ex.Message);
            }
            finally
            {
                lock (_clients)
                    _clients.Remove(client);
                tcp.Close();
            }
        }

        private void SendFile(Stream client, int id, string name, int chunkSize)
        {
            string path = Path.Combine(_folder, Path.GetFileName(name));
            if (!File.Exists(path))
            {
                Console.WriteLine("Client {0}: no file {1}", id, path);
                Send(client, new Message(name, "The server has no file " + name, MessageType.Error));
                return;
            }
            foreach (Message message in Message.FromFile(path, chunkSize))
                Send(client, message);
            Console.WriteLine("Client {0}: sent {1} in chunks of {2} bytes", id, path, chunkSize);
        }
    }
}
