using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MessageServerStub;
using TCPMessageServerDemo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TCPMessageServer.Tests
{
    // Runs the stand-in server on the form's port, and DemoClient forms on one UI thread with a
    // message loop, as the program does.
    public abstract class Demo : IDisposable
    {
        /// <summary>
        /// Static, so every test shares the one UI thread, started the first time a Demo is used.
        /// </summary>
        private static readonly Form UI = StartUI();
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        protected readonly MessageServer Server;

        protected Demo()
        {
            Server = new MessageServer(9897, Folder, new[] { "user:pw" });
        }

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(Folder, true);
        }

        private static Form StartUI()
        {
            Form ui = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                ui = new Form();
                // Reading Handle creates the window on this thread, so Invoke through it always
                // runs on this thread's message loop; Invoke needs a created handle.
                IntPtr handle = ui.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Returns only once the handle exists, so the first Invoke cannot come too early.
            ready.WaitOne();
            return ui;
        }

        protected static T Get<T>(Func<T> func)
        {
            // Invoke blocks until the delegate has run on the UI thread and passes back its
            // result; an exception thrown there surfaces in the caller.
            return (T)UI.Invoke(func);
        }

        protected static void Do(Action action)
        {
            UI.Invoke(action);
        }

        protected static T Field<T>(object owner, string name)
        {
            // Finds only fields declared on the object's own runtime type, such as the designer's
            // controls; a wrong name gives null and then a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        protected static DemoClient OpenForm()
        {
            return Get(() =>
            {
                DemoClient form = new DemoClient();
                form.Show();
                return form;
            });
        }

        // A form that has logged in with the right password.
        protected static DemoClient Open()
        {
            DemoClient form = OpenForm();
            Login("pw");
            WaitFor(() => Log(form).Any(line => line.StartsWith("New Client ID: ")));
            return form;
        }

        // Answers the open login dialog; a null password cancels it.
        protected static void Login(string password)
        {
            LoginForm login = null;
            // The login dialog opens some time after the form starts listening, so OpenForms is
            // polled on the UI thread until one appears.
            WaitFor(() => (login = Get(() => Application.OpenForms.OfType<LoginForm>().FirstOrDefault())) != null);
            Do(() =>
            {
                Field<TextBox>(login, "txtUsername").Text = "user";
                Field<TextBox>(login, "txtPassword").Text = password;
                (password == null ? login.CancelButton : login.AcceptButton).PerformClick();
            });
        }

        protected static void Click(DemoClient form, string button)
        {
            Do(() => Field<Button>(form, button).PerformClick());
        }

        protected static string[] Log(DemoClient form)
        {
            return Get(() => Field<ListBox>(form, "lstMessage").Items.Cast<string>().ToArray());
        }

        protected static void WaitForLog(DemoClient form, string line)
        {
            WaitFor(() => Log(form).Contains(line));
        }

        protected static void WaitFor(Func<bool> condition)
        {
            // At most 200 tries 50 ms apart, about ten seconds; the assert checks once more, so a
            // condition that turns true during the last sleep still passes.
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        protected static bool SameFile(string path, byte[] bytes)
        {
            try
            {
                // A file that is absent or still held open for writing gives false through
                // IOException, so a WaitFor on it keeps polling.
                return File.ReadAllBytes(path).SequenceEqual(bytes);
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
