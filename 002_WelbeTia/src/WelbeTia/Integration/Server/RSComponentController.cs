/*
 * Keeps the static list of components and drives them as a group. Init stores the console and
 * loads the components from Settings. Start and stop work by name, by port or for all components.
 * ReloadComponents records which ports are running, shuts everything down, reloads from Settings
 * and restarts only those ports. ShutDown saves the settings before it stops and disposes the
 * components.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace WelbeTia.Integration.Server
{
    /// <summary>
    /// Class for controlling RSComponents
    /// </summary>
    internal static class RSComponentController
    {
        #region Fields

        private static string[] _Arguments = null;
        private static FormConsole _Console = null;

        /// <summary>
        /// After LoadComponents, this is the same list object as Settings.Properties.Components.
        /// </summary>
        public static List<RSComponent> Components = new();

        #endregion Fields

        #region Initialization

        public static void Init(string[] args, FormConsole console)
        {
            _Arguments = args;
            _Console = console;

            InitComponents();
        }

        private static void InitComponents()
        {
            Settings.Init();
            Components = LoadComponents();
        }

        public static List<RSComponent> LoadComponents()
        {
            List<RSComponent> components = Settings.Properties.Components;
            // A missing list becomes a new empty list, stored back into Settings so that new
            // components are added and saved there.
            components ??= Settings.Properties.Components = new List<RSComponent>();
            foreach (RSComponent component in components)
            {
                // Empty paths are filled from the obsolete Netfabb settings. The filled values are
                // saved with the next Settings.Save.
                component.PathApplication = string.IsNullOrEmpty(component.PathApplication) ? Settings.Properties.NetfabbExecutable : component.PathApplication;
                component.PathInput = string.IsNullOrEmpty(component.PathInput) ? Settings.Properties.NetfabbInputDirectory : component.PathInput;
            }
            return components;
        }

        public static void CreateComponent()
        {
            FormComponent form = new(30500);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RSComponent component = (RSComponent)form.Tag;
                // The component is saved but not started.
                Settings.Properties.Components.Add(component);
                Settings.Save();
            }
        }
        #endregion Initialization

        #region Control

        public static void StartComponent(string printerName)
        {
            // First throws if no name matches. When names repeat, the first match wins.
            RSComponent component = Components.First(s => s.Name == printerName);
            component.Start(_Console);
        }

        /// <summary>
        /// Given ports select components by port, whatever their AutoStart value. Otherwise only
        /// AutoStart components start, or all of them when onlyAutoStart is false. For example,
        /// onlyPorts [5001] starts every component on port 5001.
        /// </summary>
        public static void StartAll(List<int> onlyPorts = null, bool onlyAutoStart = true)
        {
            (onlyPorts == null
                ? onlyAutoStart
                    ? Components.Where(c => c.AutoStart).ToList()
                    : Components
                : Components.Where(c => onlyPorts.Contains(c.Port)).ToList()
            ).ForEach(c => c.Start(_Console));
        }

        public static void StopComponent(string printerName)
        {
            RSComponent component = Components.First(s => s.Name == printerName);
            component.Stop();
        }

        public static void StopAll()
        {
            Components.ForEach(h => h.Stop());
        }

        public static void ReloadComponents()
        {
            // Ports are read before ShutDown, because Dispose resets each Port to 0 and the list
            // is then cleared.
            List<int> onlyPorts = Components.Where(c => c.IsRunning).Select(c => c.Port).ToList();
            ShutDown();
            InitComponents();
            StartAll(onlyPorts);
        }

        public static void DisposeAll()
        {
            Components.ForEach(h => h.Dispose());
            Components.Clear();
        }

        #endregion Control

        #region Unload

        public static void ShutDown()
        {
            // Saving must come first. DisposeAll resets the components and clears the list, which
            // is the same list that Settings saves.
            Settings.Save();

            StopAll();
            DisposeAll();
        }

        #endregion Unload
    }
}
