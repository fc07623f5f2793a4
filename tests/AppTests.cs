/*
 * Tests the program end to end: the executable started with command-line arguments, the main
 * window and the component dialog run in-process, and the loading of settings. The user config
 * file at TestEnvironment.UserConfig is the state shared with the code under test. Tests seed it
 * through WriteUserConfig and check what the program saved through ReadUserConfig. Windows are
 * driven by finding controls by their designer names and clicking with PerformClick. Dialogs and
 * message boxes opened by a click are handled through Dialogs.Answer. RSComponentController keeps
 * static state, so each window test calls Init, and StartAll where components must run, before it
 * shows the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;
using WelbeTia.Integration.Server;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's start, its main window, the component dialog and the settings.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so TestEnvironment.Init runs before each
        /// one.
        /// </summary>
        public AppTests()
        {
            TestEnvironment.Init();
        }

        /// <summary>
        /// Each call gets its own input folder from TestEnvironment.NewFolder; autoStart stays true
        /// unless a test asks otherwise.
        /// </summary>
        static RSComponent PrintStudio(int port, bool autoStart = true) => new RSComponent { Name = "RS Print Studio", Port = port, PathApplication = TestEnvironment.PrintStudioExe, PathInput = TestEnvironment.NewFolder("in"), AutoStart = autoStart };

        /// <summary>
        /// The folder is created first because File.WriteAllText does not create missing
        /// directories; the components are stored as the Components list of a SettingsProperties
        /// serialized with Json.NET.
        /// </summary>
        static void WriteUserConfig(params RSComponent[] components)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(TestEnvironment.UserConfig));
            File.WriteAllText(TestEnvironment.UserConfig, JsonConvert.SerializeObject(new SettingsProperties { Components = components.ToList() }));
        }

        static List<RSComponent> ReadUserConfig() => JsonConvert.DeserializeObject<SettingsProperties>(File.ReadAllText(TestEnvironment.UserConfig)).Components;

        [Fact]
        public void Start_RunsTheAutoStartComponentsOrOnlyTheOneOnThePortGiven()
        {
            int first = TestEnvironment.FreePort(), second = TestEnvironment.FreePort();
            WriteUserConfig(PrintStudio(first), PrintStudio(second, autoStart: false));
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelbeTia.Integration.Server.exe");

            // Two runs: with no arguments only the auto-start component on first may listen; with
            // --Port second only the component on that port may listen, even though it is not
            // marked for auto-start.
            foreach (var (arguments, running, stopped) in new[] { ("", first, second), ("--Port " + second, second, first) })
            {
                // The server is launched under mono from the test output folder, with standard
                // output redirected away from the test console.
                using var process = Process.Start(new ProcessStartInfo("mono", $"\"{program}\" {arguments}") { UseShellExecute = false, RedirectStandardOutput = true });
                try
                {
                    // WaitFor polls while the process starts up; the closed-port check runs only
                    // after the open one has passed, so a slow start cannot make it pass early.
                    Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.IsListening(running)));
                    Assert.False(TestEnvironment.IsListening(stopped));
                }
                finally
                {
                    // Killed in finally so a failed assertion does not leave the process holding
                    // its port for the next run of the loop.
                    process.Kill();
                    process.WaitForExit();
                }
            }
        }

        [Fact]
        public void MainWindow_StartsStopsAndRestartsComponentsShowsTheirLogAndSavesOnClose()
        {
            int port = TestEnvironment.FreePort();
            WriteUserConfig(PrintStudio(port));
            var console = new FormConsole();
            // Binding comes before Init and StartAll, and the log assertion below expects the
            // start message of the component in textBox_Log.
            LoggerExtensions.BindConsoleDialog(console);
            RSComponentController.Init(new string[0], console);
            RSComponentController.StartAll();
            console.Show();
            var list = console.Find<ListView>("listView_Components");
            var log = console.Find<TextBox>("textBox_Log");
            // Shows waits until the port state and the Status column of the first row agree with
            // the expected state, so a list that is wrong in either direction fails.
            bool Shows(bool running) => TestEnvironment.WaitFor(() => TestEnvironment.IsListening(port) == running && list.Items[0].SubItems[2].Text == (running ? "Running" : "Stopped"));

            Assert.True(Shows(true));
            Assert.Equal(new[] { "RS Print Studio", port.ToString() }, new[] { list.Items[0].Text, list.Items[0].SubItems[1].Text });
            Assert.True(TestEnvironment.WaitFor(() => log.Text.Contains($"[RS Print Studio] Started at port {port}...")));
            list.Items[0].Selected = true;
            // Each step expects the opposite of the state the step before left (Stopped, Running,
            // Stopped, Running), except Restart, which starts and must end Running.
            foreach (var (button, running) in new[] { ("button_Stop", false), ("button_Start", true), ("button_StopAll", false), ("button_StartAll", true), ("button_Restart", true) })
            {
                console.Find<Button>(button).PerformClick();
                Assert.True(Shows(running), button);
            }

            // The saved config is deleted before closing, so the file read below can only come
            // from the save made on close; after closing the port must also be freed.
            File.Delete(TestEnvironment.UserConfig);
            console.Close();

            Assert.Equal(port, ReadUserConfig().Single().Port);
            Assert.True(TestEnvironment.WaitFor(() => !TestEnvironment.IsListening(port)));
        }

        [Fact]
        public void MainWindow_NewAndEditSaveTheComponentAndKeepItRunning()
        {
            int port = TestEnvironment.FreePort();
            WriteUserConfig(PrintStudio(port));
            using var console = new FormConsole();
            RSComponentController.Init(new string[0], console);
            RSComponentController.StartAll();
            console.Show();
            var list = console.Find<ListView>("listView_Components");
            string input = TestEnvironment.NewFolder("new-in");

            // The dialog opened by New is filled with application, input folder and printer, then
            // saved; the port is left at the value the dialog proposes.
            Dialogs.Answer(() => console.Find<Button>("button_New").PerformClick(), dialog =>
            {
                dialog.Find<TextBox>("textBox_SlicingApplication").Text = TestEnvironment.NetfabbExe;
                dialog.Find<TextBox>("textBox_SlicingInputFolder").Text = input;
                dialog.Find<ComboBox>("comboBox_Printer_Name").Text = "WelbeTia P1";
                dialog.Find<Button>("btn_Component_Save").PerformClick();
            });
            // Saving adds a second row and appends the component to the saved list, with
            // PrinterType WT-P1 taken from the printer name, as the dialog test below also checks.
            Assert.Equal(2, list.Items.Count);
            var added = ReadUserConfig()[1];
            Assert.Equal(new[] { input, "WT-P1" }, new[] { added.PathInput, added.PrinterType });

            list.Items[0].Selected = true;
            Dialogs.Answer(() => console.Find<Button>("button_Edit").PerformClick(), dialog =>
            {
                dialog.Find<TextBox>("textBox_Comments").Text = "edited";
                dialog.Find<Button>("btn_Component_Save").PerformClick();
            });

            // The edited comment must reach both the saved file and
            // RSComponentController.Components, and the component must still be listening as
            // before the edit.
            Assert.Equal("edited", ReadUserConfig()[0].Comment);
            Assert.Equal("edited", RSComponentController.Components[0].Comment);
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.IsListening(port)));
            RSComponentController.ShutDown();
        }

        [Fact]
        public void MainWindow_NewSavesTheComponentIntoSettingsWithoutAComponentList()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(TestEnvironment.UserConfig));
            // A settings file whose Components is null: New must still save, leaving a list with
            // only the new component.
            File.WriteAllText(TestEnvironment.UserConfig, @"{""Components"":null}");
            using var console = new FormConsole();
            RSComponentController.Init(new string[0], console);
            console.Show();
            string input = TestEnvironment.NewFolder("new-in");

            Dialogs.Answer(() => console.Find<Button>("button_New").PerformClick(), dialog =>
            {
                dialog.Find<TextBox>("textBox_SlicingApplication").Text = TestEnvironment.PrintStudioExe;
                dialog.Find<TextBox>("textBox_SlicingInputFolder").Text = input;
                dialog.Find<Button>("btn_Component_Save").PerformClick();
            });

            Assert.Equal(input, ReadUserConfig().Single().PathInput);
        }

        [Fact]
        public void ComponentDialog_OffersThePrintersTheirMaterialsAndTheNextFreePort()
        {
            int port = TestEnvironment.FreePort();
            // One component holds port; port + 1 is taken by a plain TCP listener.
            RSComponentController.Components = new List<RSComponent> { PrintStudio(port) };
            var taken = new TcpListener(IPAddress.Any, port + 1);
            taken.Start();
            using var dialog = new FormComponent();
            try
            {
                // The listener stops right after Show, so the port must be chosen while the dialog
                // is shown: with port and port + 1 taken, it is expected to propose port + 2.
                dialog.Show();
            }
            finally
            {
                taken.Stop();
            }
            var printers = dialog.Find<ComboBox>("comboBox_Printer_Name");

            Assert.Equal(port + 2, dialog.Find<NumericUpDown>("numeric_Port").Value);
            // The printer list starts with an empty entry, then the configurations P1 and P2;
            // choosing P1 fills type WT-P1 and offers P1's two resins in the material column.
            Assert.Equal(new[] { "", "WelbeTia P1", "WelbeTia P2" }, printers.Items.Cast<string>());
            printers.Text = "WelbeTia P1";
            Assert.Equal("WT-P1", dialog.Find<TextBox>("textBox_Printer_Type").Text);
            var materials = (DataGridViewComboBoxColumn)dialog.Find<DataGridView>("dataGridView_Indications").Columns["colMaterial"];
            Assert.Equal(new[] { "P1 Crown Resin", "P1 Model Resin" }, (List<string>)materials.DataSource);
        }

        [Fact]
        public void ComponentDialog_ShowsEachValidationMessageAndSavesNothingUntilAllPass()
        {
            int port = TestEnvironment.FreePort();
            // The existing component's Name equals the P1 printer name and its port equals port,
            // so both count as taken later on.
            RSComponentController.Components = new List<RSComponent> { new RSComponent { Name = "WelbeTia P1", Port = port } };
            using var dialog = new FormComponent();
            dialog.Show();
            var application = dialog.Find<TextBox>("textBox_SlicingApplication");
            var input = dialog.Find<TextBox>("textBox_SlicingInputFolder");
            var portField = dialog.Find<NumericUpDown>("numeric_Port");
            var printer = dialog.Find<ComboBox>("comboBox_Printer_Name");
            var save = dialog.Find<Button>("btn_Component_Save");

            // Each Save below is answered through Dialogs.Answer and its messages gathered; one
            // more field is corrected between clicks, so each click fails on the next rule:
            // missing application file, empty input folder, missing input folder, used port, no
            // printer, printer already used, repeated indication.
            application.Text = Path.Combine(TestEnvironment.Root, "netfabb-uninstalled", "netfabb.exe");
            var messages = Dialogs.Answer(save.PerformClick);
            application.Text = TestEnvironment.NetfabbExe;
            messages.AddRange(Dialogs.Answer(save.PerformClick));
            input.Text = Path.Combine(TestEnvironment.Root, "no-such-folder");
            messages.AddRange(Dialogs.Answer(save.PerformClick));
            input.Text = TestEnvironment.Root;
            portField.Value = port;
            messages.AddRange(Dialogs.Answer(save.PerformClick));
            portField.Value = port + 1;
            messages.AddRange(Dialogs.Answer(save.PerformClick));
            printer.Text = "WelbeTia P1";
            messages.AddRange(Dialogs.Answer(save.PerformClick));
            printer.Text = "WelbeTia P2";
            var indications = dialog.Find<DataGridView>("dataGridView_Indications");
            indications.Rows.Add("Crown", null);
            indications.Rows.Add("Crown", null);
            messages.AddRange(Dialogs.Answer(save.PerformClick));

            Assert.Equal(new[]
            {
                "The program file path of the Slicing Application does not exist!",
                "Please select the input folder of the Slicing Application!",
                "The input folder of the Slicing Application does not exist!",
                $"A component with port number '{port}' already exists!\r\n\r\nPlease select another port.",
                "Please select a printer configuration!",
                "A component for printer configuration 'WelbeTia P1' already exists!\r\n\r\nPlease select another printer configuration.",
                "The indication 'Crown' is listed more than once!\r\n\r\nPlease keep one row for each indication.",
            }, messages);
            // None means no click closed the dialog with a result.
            Assert.Equal(DialogResult.None, dialog.DialogResult);
            application.Text = TestEnvironment.Root + "/slicer.exe";
            Assert.False(save.Enabled);
        }

        [Fact]
        public void Settings_MigrateAFormerXmlUserConfigAndAddTheDefaultComponents()
        {
            File.Delete(TestEnvironment.UserConfig);
            string former = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelbeTia_GmbH");
            Directory.CreateDirectory(Path.Combine(former, "1.0"));
            // The former config holds the paths in NetfabbExecutable and NetfabbInputDirectory,
            // and the components as a JSON string whose one entry has an empty PathApplication but
            // its own PathInput.
            File.WriteAllText(Path.Combine(former, "1.0", "user.config"), @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration><userSettings><WelbeTia.Integration.Server.Settings>
  <setting name=""NetfabbExecutable"" serializeAs=""String""><value>/opt/netfabb.exe</value></setting>
  <setting name=""NetfabbInputDirectory"" serializeAs=""String""><value>/opt/input</value></setting>
  <setting name=""Components"" serializeAs=""String""><value>[{""PrinterName"":""P1"",""Port"":30501,""PathApplication"":"""",""PathInput"":""/own/input""}]</value></setting>
</WelbeTia.Integration.Server.Settings></userSettings></configuration>");
            string defaults = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "WelbeTia GmbH\\WelbeTia Integration Server");
            Directory.CreateDirectory(defaults);
            File.WriteAllText(Path.Combine(defaults, "default.config"), @"{""Components"":[{""Name"":""P1"",""Port"":1},{""Name"":""P2"",""Port"":30502}]}");
            try
            {
                Settings.Init();
            }
            finally
            {
                // Removed even on failure so later tests do not load these default components.
                Directory.Delete(defaults, true);
            }

            // The migrated P1 keeps port 30501 and its own input folder, takes NetfabbExecutable
            // for its empty application path, and its PrinterName becomes Name; the default P1 on
            // port 1 is dropped because that name is already there, P2 is added with empty paths,
            // and the former folder is deleted.
            Assert.Equal(new[] { "P1|30501|/opt/netfabb.exe|/own/input", "P2|30502||" },
                Settings.Properties.Components.Select(c => $"{c.Name}|{c.Port}|{c.PathApplication}|{c.PathInput}"));
            Assert.False(Directory.Exists(former));
        }
    }
}
