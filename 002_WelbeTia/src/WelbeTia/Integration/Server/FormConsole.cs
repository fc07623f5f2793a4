using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;

namespace WelbeTia.Integration.Server
{
    /// <summary>
    /// Main window: lists the components of RSComponentController, starts and stops them, opens the
    /// component dialog and shows what every component logs.
    /// </summary>
    public partial class FormConsole : Form
    {
        #region Constructors
        public FormConsole()
        {
            InitializeComponent();
            // Components log from their own threads, some before the window is shown. With the
            // handle made here, their lines can be handed to the UI thread from the start.
            CreateHandle();
        }
        #endregion Constructors

        #region Private properties
        private RSComponent SelectedComponent
        {
            get
            {
                return listView_Components.SelectedItems.Count > 0 ? (RSComponent)listView_Components.SelectedItems[0].Tag : null;
            }
        }
        #endregion Private properties

        #region Public methods

        /// <summary>
        /// Called by LoggerExtensions from any thread; the line is appended on the UI thread.
        /// </summary>
        public void ReceiveStandardOutput(LogLevel level, string message, RSComponent component)
        {
            string line = $"{DateTime.Now:HH:mm:ss} {level} [{component?.Name}] {message}{Environment.NewLine}";
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(() => textBox_Log.AppendText(line)));
            }
        }

        #endregion Public methods

        #region Event handlers
        private void formConsole_Load(object sender, EventArgs e)
        {
            RefreshComponents();
            timer_Refresh.Start();
        }

        private void formConsole_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer_Refresh.Stop();
            RSComponentController.ShutDown();
        }

        private void timer_Refresh_Tick(object sender, EventArgs e)
        {
            RefreshComponents();
        }

        private void button_New_Click(object sender, EventArgs e)
        {
            RSComponentController.CreateComponent();
            RefreshComponents();
        }

        private void button_Edit_Click(object sender, EventArgs e)
        {
            if (SelectedComponent == null)
                return;

            // The dialog edits the component held in Tag; the reload saves, stops and reloads all
            // components and starts again those that were running.
            using FormComponent form = new() { Tag = SelectedComponent };
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                Settings.Save();
                RSComponentController.ReloadComponents();
            }
            RefreshComponents();
        }

        private void button_Start_Click(object sender, EventArgs e)
        {
            if (SelectedComponent != null)
                RSComponentController.StartComponent(SelectedComponent.Name);
            RefreshComponents();
        }

        private void button_Stop_Click(object sender, EventArgs e)
        {
            if (SelectedComponent != null)
                RSComponentController.StopComponent(SelectedComponent.Name);
            RefreshComponents();
        }

        private void button_Restart_Click(object sender, EventArgs e)
        {
            SelectedComponent?.Restart();
            RefreshComponents();
        }

        private void button_StartAll_Click(object sender, EventArgs e)
        {
            RSComponentController.StartAll(null, false);
            RefreshComponents();
        }

        private void button_StopAll_Click(object sender, EventArgs e)
        {
            RSComponentController.StopAll();
            RefreshComponents();
        }
        #endregion Event handlers

        #region Private methods

        /// <summary>
        /// Rebuilds the list when the components changed, else only updates their state.
        /// </summary>
        private void RefreshComponents()
        {
            var components = RSComponentController.Components;
            if (listView_Components.Items.Count != components.Count || components.Where((c, i) => listView_Components.Items[i].Tag != c).Any())
            {
                listView_Components.Items.Clear();
                foreach (var component in components)
                {
                    listView_Components.Items.Add(new ListViewItem(new[] { "", "", "" }) { Tag = component });
                }
            }

            foreach (ListViewItem item in listView_Components.Items)
            {
                var component = (RSComponent)item.Tag;
                item.Text = component.Name;
                item.SubItems[1].Text = component.Port.ToString();
                item.SubItems[2].Text = component.IsRunning ? "Running" : "Stopped";
                item.ImageIndex = component.IsRunning ? 1 : 0;
            }
        }

        #endregion Private methods
    }
}
