/*
 * Static helpers that detect, launch and focus a desktop application whose process is named
 * RSPrintStudio. StartApplication polls for the process every 100 ms for up to 5000 ms instead of
 * sleeping a fixed time. IsApplicationRunning caches the first matching process in _Process, and
 * ActivateApplication uses that cached process.
 */
using System;
using System.Runtime.InteropServices;
using WelbeTia.Integration.Server;
using System.IO;

namespace WelbeTia.Interfaces
{
    public static class PrintStudioInterface
    {
        #region WinapiMethods

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        #endregion

        #region Attributes

        private const int _WaitAfterApplicationStart = 5000;

        private static System.Diagnostics.Process _Process;

        #endregion

        #region Properties

        public static bool IsApplicationInstalled(RSComponent component)
        {
            return !string.IsNullOrEmpty(component.PathApplication) && File.Exists(component.PathApplication);
        }

        public static bool IsApplicationRunning
        {
            get
            {
                var processList = System.Diagnostics.Process.GetProcessesByName("RSPrintStudio");

                if (processList.Length > 0)
                {
                    _Process = processList[0];
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region Methods

        public static bool StartApplication(RSComponent component)
        {
            _Process = System.Diagnostics.Process.Start(component.PathApplication);

            var startTime = DateTime.Now;
            // Example: if the process appears after 300 ms, the loop exits after about three
            // polls; if it never appears, polling stops once 5000 ms have elapsed and the final
            // check below decides the result.
            while (!IsApplicationRunning && startTime.AddMilliseconds(_WaitAfterApplicationStart) >= DateTime.Now)
            {
                System.Threading.Thread.Sleep(100); //lets wait a few ms and recheck
            }

            return IsApplicationRunning;
        }

        /// <summary>
        /// Brings project application to the front.
        /// </summary>
        public static void ActivateApplication()
        {
            if (IsApplicationRunning)
            {
                // Uses the process cached by the IsApplicationRunning call just above; the result
                // of SetForegroundWindow is ignored.
                SetForegroundWindow(_Process.MainWindowHandle);
            }
        }

        #endregion

    }
}
