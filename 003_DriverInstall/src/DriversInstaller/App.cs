using System;
using System.Windows;

namespace DriversInstaller
{
    /// <summary>
    /// The program's start
    /// </summary>
    public static class App
    {
        /// <summary>
        /// Show MainWindow; closing it ends the program
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new Application().Run(new MainWindow());
        }
    }
}
