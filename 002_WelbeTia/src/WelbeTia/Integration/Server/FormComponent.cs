/*
 * Shows a dialog that edits one component's settings: the slicing application path, input folder,
 * UDP port, auto-start flag and comment, plus, for Netfabb, a printer configuration and a table
 * that maps indications to materials. The caller leaves Tag null to create a component, or puts an
 * RSComponent in Tag to edit it. Load fills the printer list and proposes a free port, and Shown
 * then copies in the edited component's values. The application's file name sets the component
 * type, which enables the Netfabb group and the Save button, and choosing a printer reloads the
 * material choices. Save checks every field, then writes into the same or a new RSComponent, hands
 * it back through Tag and sets DialogResult.OK.
 */
using WelbeTia.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace WelbeTia.Integration.Server
{
    public partial class FormComponent : Form
    {
        #region Private properties

        /// <summary>
        /// Recomputed on every read from the application text box, using only the file name,
        /// lower-cased. For example, "C:\Tools\NetFabb.EXE" gives "netfabb.exe" and so Netfabb,
        /// while an empty box gives "" and so Unknown.
        /// </summary>
        private ComponentType CurrentComponentType
        {
            get
            {
                if(Path.GetFileName(textBox_SlicingApplication.Text).ToLower() == "netfabb.exe")
                {
                    return ComponentType.Netfabb;

                }
                else if(Path.GetFileName(textBox_SlicingApplication.Text).ToLower() == "rsprintstudio.exe")
                {
                    return ComponentType.PrintStudio;
                }
                else
                {
                    return ComponentType.Unknown;
                }
            }
        }
        #endregion Private properties

        #region Private variables
        /// <summary>
        /// Maps each printer configuration name shown in the combo box to the machine identifier
        /// that is displayed as the printer type and passed on to load materials.
        /// </summary>
        private Dictionary<string, string> _Machines = new Dictionary<string, string>();
        /// <summary>
        /// Sorted material names bound as the choices of the material column, replaced each time a
        /// printer is selected.
        /// </summary>
        private List<string> _Materials = new List<string>();

        /// <summary>
        /// Used as the first port to try only when no component exists yet.
        /// </summary>
        private int _StartPort = 30500;
        #endregion

        #region Constructors
        /// <summary>
        /// startPort sets the port proposal for the first component; later proposals follow the
        /// highest existing port.
        /// </summary>
        public FormComponent(int startPort = 30500)
        {
            InitializeComponent();

            _StartPort = startPort;
        }
        #endregion Constructors

        #region Event handlers
        private void formComponent_Load(object sender, EventArgs e)
        {
            // Get printers
            UpdatePrinters();

            // Proposes one past the highest existing port, for example 30504 when ports 30500 and
            // 30503 are taken. If a component already holds 65535, the range searched is empty, so
            // GetAvailablePort returns 0 and the field shows its minimum of 1.
            int startingPort = RSComponentController.Components.Count > 0 ? RSComponentController.Components.Max(h => h.Port) + 1 : _StartPort;
            // Without a free port the field keeps its lowest value.
            numeric_Port.Value = Math.Max(GetAvailablePort(startingPort), numeric_Port.Minimum);
        }

        private void formComponent_Shown(object sender, EventArgs e)
        {
            // A non-null Tag means an existing component is being edited; Load has already run, so
            // these values replace the proposed port.
            if (Tag != null)
            {
                var component = Tag as RSComponent;

                // Set textboxes and checkboxes
                textBox_SlicingApplication.Text = component.PathApplication;
                textBox_SlicingInputFolder.Text = component.PathInput;
                numeric_Port.Value = component.Port;
                checkBox_AutoStart.Checked = component.AutoStart;
                textBox_Comments.Text = component.Comment;
                // Setting the text of a drop-down-list combo box selects the matching item and
                // runs the selection handler, which clears every material cell. So the indication
                // rows are added only after this line, and the printer type is set afterwards to
                // the stored value.
                comboBox_Printer_Name.Text = component.Name;
                textBox_Printer_Type.Text = component.PrinterType;

                foreach(var indication in component.Indications)
                {
                    dataGridView_Indications.Rows.Add(indication.Key, indication.Value);
                }

                // Port
                this.numeric_Port.Enabled = false;

                comboBox_Printer_Name.Focus();
            }

            // Runs for both new and edited components so the Netfabb group and Save button match
            // the application path.
            EnableDisable();
        }

        /// <summary>
        /// Also fires when Shown or the browse dialog sets the path, since the box itself is
        /// read-only.
        /// </summary>
        private void textBox_SlicingApplication_TextChanged(object sender, EventArgs e)
        {
            EnableDisable();
        }

        private void button_SlicingApplication_Click(object sender, EventArgs e)
        {
            // The dialog opens in the folder of the current path, or with no initial folder when
            // the path is empty.
            string initialDirectory = textBox_SlicingApplication.Text;

            using OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "Select program file of Slicing Application",
                Filter = "Program file (*.exe)|*.exe",
                FilterIndex = 0,
                InitialDirectory = (initialDirectory != "" ? Path.GetDirectoryName(initialDirectory) : "")
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBox_SlicingApplication.Text = dialog.FileName;
            }
        }

        private void button_SlicingInputFolder_Click(object sender, EventArgs e)
        {
            // Opens at the current input folder so that re-selecting starts from where the user
            // left off.
            using var dialog = new FolderBrowserDialog
            {
                Description = "Select input folder of Slicing Application",
                ShowNewFolderButton = true,
                SelectedPath = textBox_SlicingInputFolder.Text
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBox_SlicingInputFolder.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Picking the blank first item clears the printer type and the material choices. Any other
        /// name is looked up in _Machines, which UpdatePrinters filled from the same keys.
        /// </summary>
        private void comboBox_Printer_Name_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedPrinter = comboBox_Printer_Name.Text;
            textBox_Printer_Type.Text = selectedPrinter != "" ? _Machines[selectedPrinter] : "";
            UpdateMaterials(selectedPrinter != "" ? _Machines[selectedPrinter] : "");

            EnableDisable();
        }

        /// <summary>
        /// Checks run in this order: application path, supported type, input folder, port clash,
        /// then the Netfabb-only checks. Any failure shows a warning, focuses a field and returns,
        /// leaving the component untouched and the dialog open.
        /// </summary>
        private void btn_Component_Save_Click(object sender, EventArgs e)
        {
            bool createNew = Tag is null;
            RSComponent component = createNew ? null : Tag as RSComponent;

            string slicingApplication = textBox_SlicingApplication.Text;
            if (string.IsNullOrEmpty(slicingApplication))
            {
                MessageBox.Show("Please select the program file path of the Slicing Application!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox_SlicingApplication.Focus();
                return;
            }

            if(!File.Exists(slicingApplication))
            {
                MessageBox.Show("The program file path of the Slicing Application does not exist!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox_SlicingApplication.Focus();
                return;
            }

            if ( CurrentComponentType == ComponentType.Unknown)
            {
                MessageBox.Show("The selected application is not supported!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox_SlicingApplication.Focus();
                return;
            }

            string slicingInputDirectory = textBox_SlicingInputFolder.Text;
            if (string.IsNullOrEmpty(slicingInputDirectory))
            {
                MessageBox.Show("Please select the input folder of the Slicing Application!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox_SlicingInputFolder.Focus();
                return;
            }

            if (!Directory.Exists(slicingInputDirectory))
            {
                MessageBox.Show("The input folder of the Slicing Application does not exist!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox_SlicingInputFolder.Focus();
                return;
            }

            // The port box limits values to 1–65535, so the cast to ushort fits. An edited
            // component keeping its own port passes the clash check; otherwise any component
            // already on that port blocks the save.
            ushort port = (ushort)numeric_Port.Value;

            if (port <= 0)
            {
                MessageBox.Show("Please select a component port!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                numeric_Port.Focus();
                return;

            }
            else if ((!createNew && component.Port != port && RSComponentController.Components.Exists(h => h.Port == port)) || (createNew && RSComponentController.Components.Exists(h => h.Port == port)))
            {
                MessageBox.Show($"A component with port number '{port}' already exists!" + "\r\n" + "\r\n" + "Please select another port.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBox_Printer_Name.Focus();
                return;
            }

            string printerName = comboBox_Printer_Name.Text;
            // The printer and indication checks apply only to Netfabb. As with the port, an edited
            // component may keep its own printer name, but no two components may share one.
            if (CurrentComponentType == ComponentType.Netfabb)
            {

                if (string.IsNullOrEmpty(printerName))
                {
                    MessageBox.Show("Please select a printer configuration!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    comboBox_Printer_Name.Focus();
                    return;
                }
                else if ((!createNew && component.Name != printerName && RSComponentController.Components.Exists(h => h.Name == printerName)) || (createNew && RSComponentController.Components.Exists(h => h.Name == printerName)))
                {
                    MessageBox.Show($"A component for printer configuration '{printerName}' already exists!" + "\r\n" + "\r\n" + "Please select another printer configuration.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    comboBox_Printer_Name.Focus();
                    return;
                }

                // An indication takes one material, so it may stand in one row only.
                string repeatedIndication = dataGridView_Indications.Rows.Cast<DataGridViewRow>()
                    .Where(row => row.Cells["colIndication"].Value != null)
                    .GroupBy(row => row.Cells["colIndication"].Value.ToString())
                    .FirstOrDefault(rows => rows.Count() > 1)?.Key;
                // Holds the first indication text, compared exactly, that appears in two or more
                // rows; rows with an empty indication cell are ignored.
                if (repeatedIndication != null)
                {
                    MessageBox.Show($"The indication '{repeatedIndication}' is listed more than once!" + "\r\n" + "\r\n" + "Please keep one row for each indication.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dataGridView_Indications.Focus();
                    return;
                }
            }

            // Fields are written only after every check has passed. When editing, the caller's own
            // Tag object is changed in place.
            component = createNew ? new RSComponent() : component;
            component.PathApplication = slicingApplication;
            component.PathInput = slicingInputDirectory;
            // The name comes from the printer for Netfabb and is a fixed label for Print Studio.
            component.Name = (CurrentComponentType == ComponentType.Netfabb ? printerName : (CurrentComponentType == ComponentType.PrintStudio ?  "RS Print Studio":""));
            component.PrinterType = CurrentComponentType == ComponentType.Netfabb ? textBox_Printer_Type.Text : "";
            component.Port = port;
            component.AutoStart = checkBox_AutoStart.Checked;
            component.Comment = textBox_Comments.Text;
            // Cleared and rebuilt from the grid so that deleted rows drop out; other component
            // types keep no indications.
            component.Indications.Clear();

            if(CurrentComponentType == ComponentType.Netfabb)
            {
                foreach(DataGridViewRow row in dataGridView_Indications.Rows)
                {
                    if(row.Cells["colIndication"].Value != null)
                    {
                        string indication = row.Cells["colIndication"].Value.ToString();
                        // An empty material cell is stored as "".
                        string material = row.Cells["colMaterial"].Value != null ? row.Cells["colMaterial"].Value.ToString() : "";

                        // The duplicate check above ensures each indication is added only once
                        // here.
                        component.Indications.Add(indication, material);
                    }
                }
            }

            // The caller reads the saved component back from Tag after the dialog returns OK.
            Tag = component;
            DialogResult = DialogResult.OK;
        }

        private void btn_Component_Cancel_Click(object sender, EventArgs e)
        {
            // Tag is not touched, so the caller's component stays as it was.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion Event handlers

        #region Private methods

        /// <summary>
        /// The empty first item lets the user choose no printer configuration.
        /// </summary>
        private void UpdatePrinters()
        {
            _Machines = NetfabbInterface.GetMachineConfigurations();
            comboBox_Printer_Name.Items.Clear();
            comboBox_Printer_Name.Items.Add(string.Empty);
            comboBox_Printer_Name.Items.AddRange(_Machines.Keys.ToArray());
        }

        /// <summary>
        /// The material column's DataSource is detached and every material cell is cleared before
        /// the new list is loaded. This way no cell keeps a value that the new printer's materials
        /// do not offer.
        /// </summary>
        private void UpdateMaterials(string machineIdentifier)
        {
            DataGridViewComboBoxColumn column = dataGridView_Indications.Columns["colMaterial"] as DataGridViewComboBoxColumn;
            column.DataSource = null;

            foreach (DataGridViewRow row in dataGridView_Indications.Rows)
            {
                row.Cells["colMaterial"].Value = null;
            }

            if (machineIdentifier != "")
            {
                // Only the material names (the keys) are used, sorted alphabetically.
                _Materials = NetfabbInterface.GetMaterialConfigurations(machineIdentifier).Keys.OrderBy(x => x).ToList();
                column.DataSource = _Materials;
            }
        }

        /// <summary>
        /// Save stays disabled until the application path names a supported program.
        /// </summary>
        private void EnableDisable()
        {
            groupBox_Netfabb.Enabled = CurrentComponentType == ComponentType.Netfabb;

            btn_Component_Save.Enabled = CurrentComponentType != ComponentType.Unknown;
        }

        private int GetAvailablePort(int startingPort)
        {
            // A single snapshot of this machine's TCP connections and TCP and UDP listeners; only
            // ports at or above startingPort are kept from each.
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();

            // Ignore active connections
            var tcpConnectionPorts = properties.GetActiveTcpConnections()
                                        .Where(n => n.LocalEndPoint.Port >= startingPort)
                                        .Select(n => n.LocalEndPoint.Port);

            // Ignore active TCP listeners
            var tcpListenerPorts = properties.GetActiveTcpListeners()
                                        .Where(n => n.Port >= startingPort)
                                        .Select(n => n.Port);

            // Ignore active UDP listeners
            var udpListenerPorts = properties.GetActiveUdpListeners()
                                        .Where(n => n.Port >= startingPort)
                                        .Select(n => n.Port);

            // Returns the first port from startingPort upward that no active TCP connection, TCP
            // listener or UDP listener uses. For example, if 30500 is held by a UDP listener and
            // 30501 is free, 30501 is returned. Ports end at 65535, and FirstOrDefault gives 0 when
            // nothing matches.
            return Enumerable.Range(startingPort, ushort.MaxValue - startingPort + 1)
                            .Where(i => !tcpConnectionPorts.Contains(i))
                            .Where(i => !tcpListenerPorts.Contains(i))
                            .Where(i => !udpListenerPorts.Contains(i))
                            .FirstOrDefault();
        }

        #endregion
    }
}
