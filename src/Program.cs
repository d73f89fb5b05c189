/*
 * Starts the application by showing a splash form with the first command-line argument, or null
 * when none is given.
 */
using System;
using System.Windows.Forms;

#pragma warning disable 1591

namespace InstallDesigner {
    internal static class Program {
        [STAThread]
        static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new SplashForm(args == null || args.Length == 0 ? null : args[0]));
        }
    }
}
