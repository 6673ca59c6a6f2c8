/*
 * Runs Form1 as the application's main window on an STA thread.
 */
namespace Equalizer
{
    using System;
    using System.Windows.Forms;

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
