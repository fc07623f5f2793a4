using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommandLine;

namespace WelbeTia.Integration.Server
{
    static class Program
    {
        /// <summary>
        /// Shows the main window with the components of the settings. With --Port only the
        /// component on that port starts, else every auto-start component.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Parser.Default.ParseArguments<CommandLineOptions>(args).WithParsed(options =>
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                FormConsole console = new();
                LoggerExtensions.BindConsoleDialog(console);
                RSComponentController.Init(args, console);
                RSComponentController.StartAll(options.Port != 0 ? new List<int> { options.Port } : null);
                Application.Run(console);
            });
        }
    }
}
