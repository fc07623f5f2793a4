/*
 * Keeps the server's settings in the static Properties object, backed by a per-user JSON file.
 * Init must run first: it sets empty defaults and then calls LoadFromFile, and Save later writes
 * Properties back as JSON to that same per-user path. When the per-user file is missing,
 * components are gathered from the newest older XML user.config under a former folder, which is
 * then deleted, and from a machine-wide default JSON file, skipping names already present. Load
 * and save failures are shown in message boxes rather than thrown to callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace WelbeTia.Integration.Server
{
    public static class Settings
    {
        /// <summary>
        /// Per-user JSON file under local application data; LoadFromFile reads it and Save writes
        /// it.
        /// </summary>
        private static string _FilePath
        {
            get
            {
                return Path.Combine(
                    Path.Combine(
                        Environment.GetFolderPath(
                            Environment.SpecialFolder.LocalApplicationData
                        ), "WelbeTia GmbH\\WelbeTia Integration Server"
                    ), "user.config"
                );
            }
        }

        /// <summary>
        /// Folder under local application data that may hold older XML user.config files; it is
        /// deleted once settings have been loaded or migrated.
        /// </summary>
        private static string _FormerParentDir
        {
            get
            {
                string localappdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(localappdata, "WelbeTia_GmbH");
            }
        }

        /// <summary>
        /// Machine-wide defaults file under common application data; it is read only when the
        /// per-user file is absent.
        /// </summary>
        private static string _DefaultFilePath
        {
            get
            {
                return Path.Combine(
                    Path.Combine(
                        Environment.GetFolderPath(
                            Environment.SpecialFolder.CommonApplicationData
                        ), "WelbeTia GmbH\\WelbeTia Integration Server"
                    ), "default.config"
                );
            }
        }

        /// <summary>
        /// Newest user.config anywhere below the former folder, chosen by last write time, or null
        /// when the folder or any such file is missing; each access rescans the disk.
        /// </summary>
        private static string _FormerFilePath
        {
            get
            {
                string[] formerSettingsPaths;
                string formerFilePath = null;

                if (Directory.Exists(_FormerParentDir))
                {
                    formerSettingsPaths = Directory.GetFiles(_FormerParentDir, "user.config", SearchOption.AllDirectories);

                    if (formerSettingsPaths.Any())
                    {
                        formerFilePath = formerSettingsPaths.OrderByDescending(File.GetLastWriteTime).FirstOrDefault();
                    }
                }
                return formerFilePath;
            }
        }

        /// <summary>
        /// Stays null until Init runs.
        /// </summary>
        public static SettingsProperties Properties { get; set; }

        public static void Init()
        {
            // Defaults are set before loading so that a missing or empty file, or a failed load,
            // still leaves a component list for the migration steps to append to.
            Properties = new SettingsProperties()
            {
                Components = new List<RSComponent>(),
                NetfabbExecutable = "",
                NetfabbInputDirectory = ""
            };
            // The bool result is discarded; failures reach the user only through message boxes.
            LoadFromFile();
        }

        private static bool LoadFromFile()
        {
            // An existing per-user file wins outright: neither former nor default settings are
            // consulted.
            if (File.Exists(_FilePath))
            {
                try
                {
                    string fileContent = File.ReadAllText(_FilePath);

                    // An empty file keeps the Init defaults; otherwise the deserialized object
                    // replaces Properties as a whole instead of merging into it.
                    if (!String.IsNullOrEmpty(fileContent))
                        Properties = JsonConvert.DeserializeObject<SettingsProperties>(fileContent);
                }
                catch (Exception error)
                {
                    MessageBox.Show(
                        "Failed to load settings:\r\n" + error.Message,
                        "Settings",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here skips the cleanup below, so the former folder is kept when
                    // the per-user file cannot be read.
                    return false;
                }

                // The former folder is removed only after a successful load; deletion errors are
                // swallowed so the load still counts as successful.
                if (Directory.Exists(_FormerParentDir))
                {
                    try { Directory.Delete(_FormerParentDir, true); } catch (Exception) { }
                }
            }
            else
            {
                // Former XML components are appended before the defaults, so on a name clash the
                // former entry stays and the default one is skipped. The folder is deleted whether
                // or not the XML could be read, because AddFromXMLFile reports its own errors
                // instead of throwing.
                if (!string.IsNullOrEmpty(_FormerFilePath))
                {
                    AddFromXMLFile(_FormerFilePath);
                    try { Directory.Delete(_FormerParentDir, true); } catch (Exception) { }
                }

                // Only components are taken from the defaults file; its other fields are ignored.
                // Nothing is written back here, so migrated values persist only once Save runs.
                if (File.Exists(_DefaultFilePath))
                {
                    try
                    {
                        string fileContent = File.ReadAllText(_DefaultFilePath);

                        if (!String.IsNullOrEmpty(fileContent))
                        {
                            var defaultProperties = JsonConvert.DeserializeObject<SettingsProperties>(fileContent);

                            foreach (RSComponent component in defaultProperties.Components)
                            {
                                // Names are compared with string ==, which is case-sensitive.
                                // Example: the user has A and the defaults list A, B, B, so only
                                // the first B is added, because the second B then finds it
                                // present.
                                if (!Properties.Components.Any(c => c.Name == component.Name))
                                {
                                    Properties.Components.Add(component);
                                }
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        MessageBox.Show(
                            "Failed to load default settings:\r\n" + error.Message,
                            "Settings",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Components added before the failure remain in Properties.
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the older XML format: it finds the settings section by element name, takes three
        /// setting values by their name attribute, and appends components decoded from the JSON
        /// held in the Components value.
        /// </summary>
        private static void AddFromXMLFile(String xmlPath)
        {
            try
            {
                var xmlDoc = XDocument.Load(xmlPath);

                // A missing section leaves settings null, so the lookups that follow throw and end
                // in the warning below.
                var settings = xmlDoc.Descendants("WelbeTia.Integration.Server.Settings").FirstOrDefault();

                var netfabbExecutablePath = settings.Descendants("setting")
                    .Where(e => (string)e.Attribute("name") == "NetfabbExecutable")
                    .Select(e => (string)e.Element("value")).FirstOrDefault();

                var netfabbInputDirectory = settings.Descendants("setting")
                    .Where(e => (string)e.Attribute("name") == "NetfabbInputDirectory")
                    .Select(e => (string)e.Element("value")).FirstOrDefault();

                var componentsValue = settings.Descendants("setting")
                    .Where(e => (string)e.Attribute("name") == "Components")
                    .Select(e => (string)e.Element("value")).FirstOrDefault();

                // Renames the PrinterName key to Name so that entries bind to RSComponent.Name.
                componentsValue = componentsValue?.Replace("PrinterName", "Name");
                // Without a Components setting the list is empty and nothing is appended.
                var formerComponents = componentsValue != null
                    ? JsonConvert.DeserializeObject<List<RSComponent>>(componentsValue)
                    : new List<RSComponent>();

                foreach (var formerComponent in formerComponents)
                {
                    // Only empty strings fall back to the former global values; null paths stay
                    // null. Example: PathInput "" with a former input directory of C:\in becomes
                    // C:\in.
                    formerComponent.PathApplication = formerComponent.PathApplication == "" ? netfabbExecutablePath : formerComponent.PathApplication;
                    formerComponent.PathInput = formerComponent.PathInput == "" ? netfabbInputDirectory : formerComponent.PathInput;
                }

                // Appended with no duplicate-name check.
                Properties.Components.AddRange(formerComponents);
            }
            catch (Exception error)
            {
                // Shown as a warning and not rethrown, so loading continues with the defaults
                // file.
                MessageBox.Show(
                    "Failed to load former settings:\r\n" + error.Message,
                    "Settings",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Serializes all of Properties to the per-user file, creating its folder first, which
        /// CreateDirectory skips if it already exists.
        /// </summary>
        public static void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_FilePath));
                File.WriteAllText(_FilePath, JsonConvert.SerializeObject(Properties));
            }
            catch (Exception error)
            {
                MessageBox.Show(
                    "Failed to write settings:\r\n" + error.Message,
                    "Settings",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
