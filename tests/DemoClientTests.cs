using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TCPMessageServerDemo;
using Xunit;

namespace TCPMessageServer.Tests
{
    public class DemoClientTests : Demo
    {
        private const string Reply = "TestConnection - Received: Hello Server - Message Content";

        // Whether Start, Stop, Send Message, Broadcast and Send File are enabled.
        private static bool[] Enabled(DemoClient form)
        {
            string[] buttons = { "btnStart", "btnStop", "btnSendMessage", "btnBroadcast", "btnSendFile" };
            return Get(() => buttons.Select(button => Field<Button>(form, button).Enabled).ToArray());
        }

        [Fact]
        public void StartConnectsAndEnablesTheSendButtons()
        {
            DemoClient form = Open();
            Assert.Equal("Client Connected", Log(form)[0]);
            Assert.Equal(new[] { false, true, true, true, true }, Enabled(form));
        }

        [Fact]
        public void TheServerChecksTheLogin()
        {
            // ID 1 because this is the first login on this test's server.
            Assert.Equal(new[] { "Client Connected", "Login Required", "Succesfully Logged In", "New Client ID: 1" }, Log(Open()));
        }

        [Theory]
        [InlineData("wrong")]
        [InlineData(null)]
        public void AWrongPasswordOrCancelFailsTheLogin(string password)
        {
            DemoClient form = OpenForm();
            // Either way the server answers LoginFailed, Handle returns false and the connection
            // closes, hence the Disconnected line.
            Login(password);
            WaitForLog(form, "Client Disconnected");
            Assert.Equal(new[] { "Client Connected", "Login Required", "Failed to Login", "Client Disconnected" }, Log(form));
        }

        [Fact]
        public void SendMessageLogsTheServersAnswer()
        {
            DemoClient form = Open();
            Click(form, "btnSendMessage");
            WaitForLog(form, Reply);
        }

        [Fact]
        public void BroadcastReachesTheOtherClient()
        {
            DemoClient first = Open();
            Click(Open(), "btnBroadcast");
            // The broadcaster logged in second, so its ID 2 shows in the text.
            WaitForLog(first, "BroadcastMessage - Hello Clients - Message From 2");
        }

        [Fact]
        public void IgnoredBroadcastsAreNotLogged()
        {
            DemoClient sender = Open(), other = Open();
            Do(() => Field<CheckBox>(other, "cbIgnoreBroadcast").Checked = true);
            Click(sender, "btnBroadcast");
            // The server answers each after it has passed the broadcast on.
            foreach (DemoClient form in new[] { sender, other })
            {
                Click(form, "btnSendMessage");
                WaitForLog(form, Reply);
            }
            Do(() => Field<CheckBox>(other, "cbIgnoreBroadcast").Checked = false);
            Click(sender, "btnBroadcast");
            WaitForLog(other, "BroadcastMessage - Hello Clients - Message From 1");
            // The first broadcast reached the other client before its echo, so it would already be
            // logged had it not been ignored; only the second may appear.
            Assert.Single(Log(other), line => line.StartsWith("BroadcastMessage"));
        }

        [Fact]
        public void ClearLogsCommandEmptiesTheLog()
        {
            DemoClient form = Open();
            // The form empties its log and then logs the command itself, so one line remains.
            Server.SendToAll(new Message("CLEAR LOGS", "", MessageType.ControlCommand), null);
            WaitFor(() => Log(form).SequenceEqual(new[] { "ControlCommand - CLEAR LOGS - " }));
        }

        [Fact]
        public void StopDisconnectsAndStartLogsInAgain()
        {
            DemoClient form = Open();
            Click(form, "btnStop");
            WaitForLog(form, "Client Disconnected");
            // Only Start is enabled once disconnected.
            Assert.Equal(new[] { true, false, false, false, false }, Enabled(form));
            Click(form, "btnStart");
            Login("pw");
            // The server counts logins, so the second login gets ID 2.
            WaitForLog(form, "New Client ID: 2");
        }

        [Fact]
        public void ErrorsAreLoggedAndTheFormStaysUsable()
        {
            // With no server the connect fails, and the later receive finds no connection; each
            // error is one log line and Start stays enabled.
            Server.Stop();
            DemoClient form = OpenForm();
            WaitFor(() => Log(form).Length == 1);
            Click(form, "btnReceiveFile");
            WaitFor(() => Log(form).Length == 2);
            Assert.All(Log(form), line => Assert.StartsWith("Error: ", line));
            Assert.True(Enabled(form)[0]);
        }

        [Fact]
        public void AnErrorLeftWithoutContinueStopsListening()
        {
            MessageClient client = Connect();
            ManualResetEvent disconnected = new ManualResetEvent(false);
            client.Disconnected += (sender, e) => disconnected.Set();
            // The server answers a missing file with Error; with no OnError handler Continue stays
            // false, so StopListening closes the connection and the reading thread raises
            // Disconnected.
            client.ReceiveFile("missing.txt");
            Assert.True(disconnected.WaitOne(10000));
        }

        [Fact]
        public void SendFileArrivesByteForByte()
        {
            SendNewFile(Open());
        }

        [Fact]
        public void ReceiveFileWritesWhereTheFormPutsIt()
        {
            byte[] bytes = RandomBytes();
            File.WriteAllBytes(Path.Combine(Folder, "TestFile.docx"), bytes);
            // GetReceivePath is a private static method of the form; deleting its result first
            // keeps an earlier run's file from passing SameFile.
            string target = (string)typeof(DemoClient).GetMethod("GetReceivePath", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { "TestFile.docx" });
            File.Delete(target);
            DemoClient form = Open();
            Click(form, "btnReceiveFile");
            WaitFor(() => SameFile(target, bytes));
            WaitFor(() => Get(() => !Field<ProgressBar>(form, "progressBar1").Visible && !Field<Label>(form, "label1").Visible));
        }

        [Fact]
        public void AFileTheServerLacksIsAnErrorAndTheFormKeepsListening()
        {
            DemoClient form = Open();
            Click(form, "btnReceiveFile");
            // The form keeps listening after this error, so the next echo still arrives.
            WaitForLog(form, "Error: The server has no file TestFile.docx");
            Click(form, "btnSendMessage");
            WaitForLog(form, Reply);
        }

        [Fact]
        public void BufferSizeSetsTheChunkSizeOfLaterTransfers()
        {
            File.WriteAllBytes(Path.Combine(Folder, "TestFile.docx"), RandomBytes());
            TextWriter console = Console.Out;
            StringWriter serverLog = new StringWriter();
            Console.SetOut(serverLog);
            DemoClient form = Open();
            int chunks = 0;
            Field<MessageClient>(form, "_client").FileReceived += (sender, e) => chunks++;
            // After this click transfers use 65536-byte chunks: 100000 bytes come as 65536 +
            // 34464, two FileReceived events.
            Click(form, "btnBufferSize");
            Assert.Equal("Small Buffer", Get(() => Field<Button>(form, "btnBufferSize").Text));
            Click(form, "btnReceiveFile");
            WaitFor(() => chunks == 2);
            // The server prints the chunk size of each file that it takes; Console.Out locks itself.
            string line = SendNewFile(form) + " in chunks of 65536 bytes";
            WaitFor(() =>
            {
                lock (Console.Out)
                    return serverLog.ToString().Contains(line);
            });
            Console.SetOut(console);
            Click(form, "btnBufferSize");
            Click(form, "btnReceiveFile");
            // Back at 4096 bytes, 100000 bytes need 25 chunks: 24 full ones and 1696 left over.
            WaitFor(() => chunks == 2 + 25);
        }

        [Fact]
        public void TheLastProgressHasReceivedEqualToTotal()
        {
            // At 4096-byte chunks 10000 bytes arrive as 4096, 4096 and 1808; the empty file has no
            // chunks and reports 0/0 once, from its File message.
            File.WriteAllBytes(Path.Combine(Folder, "some.bin"), new byte[10000]);
            File.WriteAllBytes(Path.Combine(Folder, "empty.bin"), new byte[0]);
            List<string> progress = new List<string>();
            MessageClient client = Connect();
            // Points the file into a subfolder that does not exist yet; ReceiveFilePart creates
            // it.
            client.FileReceive += (sender, e) => e.FileName = Path.Combine(Folder, "in", e.FileName);
            client.FileReceived += (sender, e) => progress.Add(e.Received + "/" + e.Total);
            client.ReceiveFile("some.bin");
            // Both requests go out before any reply; the server answers them in order on one
            // thread, so the two files' messages do not interleave.
            client.ReceiveFile("empty.bin");
            WaitFor(() => progress.Count == 4);
            Assert.Equal(new[] { "4096/10000", "8192/10000", "10000/10000", "0/0" }, progress);
        }

        // A client made off the UI thread, so it raises its events on its own thread.
        private static MessageClient Connect()
        {
            MessageClient client = new MessageClient(9897);
            ManualResetEvent loggedIn = new ManualResetEvent(false);
            client.ClientLogin += (sender, e) =>
            {
                e.Username = "user";
                e.Password = "pw";
            };
            client.ClientIDChanged += (sender, e) => loggedIn.Set();
            client.StartListening();
            // ClientID follows LoginSuccess, so the client is logged in when this returns.
            Assert.True(loggedIn.WaitOne(10000));
            return client;
        }

        // Sends a new file through the form's client; returns its name once the server has it.
        private string SendNewFile(DemoClient form)
        {
            byte[] bytes = RandomBytes();
            // A new unique file; the server stores it under this bare name in Folder.
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            // Runs SendFile on the UI thread, which writes every chunk before Invoke returns.
            Do(() => Field<MessageClient>(form, "_client").SendFile(path));
            WaitFor(() => SameFile(Path.Combine(Folder, Path.GetFileName(path)), bytes));
            // Removed only after the server's copy matches.
            File.Delete(path);
            return Path.GetFileName(path);
        }

        private static byte[] RandomBytes()
        {
            // 100000 bytes take more than one chunk at either buffer size.
            byte[] bytes = new byte[100000];
            new Random().NextBytes(bytes);
            return bytes;
        }
    }
}
