/*
 * Runs the application's message loop with a DemoClient form as main window.
 */
using System;
using System.Windows.Forms;

namespace TCPMessageServerDemo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new DemoClient());
        }
    }
}
