/*
 * Static helpers around an external desktop application: they check whether its executable exists
 * or its process runs, start it and bring it to the front. They also edit its SQLite configuration
 * database and read a machine and material library XML from the user's AppData folder. Every
 * database method opens a fresh connection through ConnectToConfigDB and returns an empty result
 * or false when the database file is absent. IsApplicationRunning caches the first matching
 * process in _Process, which ActivateApplication then uses. CreateIntegrationWorkspace inserts the
 * IntegrationWorkspace row, and IntegrationWorkspaceExists looks it up by its MP_ID.
 */
using Microsoft.Data.Sqlite;
using WelbeTia.Integration.Server;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System;
using System.Xml;

namespace WelbeTia.Interfaces
{
    public static class NetfabbInterface
    {
        #region WinapiMethods

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        #endregion

        #region Attributes

        /// <summary>
        /// Fixed wait in StartApplication: the thread always sleeps this full 15000 ms before
        /// checking.
        /// </summary>
        private const int _WaitAfterApplicationStart = 15000;
        /// <summary>
        /// Shared across calls; last assigned by StartApplication or by reading
        /// IsApplicationRunning.
        /// </summary>
        private static System.Diagnostics.Process _Process;

        /// <summary>
        /// %AppData% is expanded once, when the class is first initialized, for the current user.
        /// </summary>
        private static string _ConfigDatabasePath = Environment.ExpandEnvironmentVariables("%AppData%\\Netfabb\\ConfigDatabase\\netfabbConfigDatabase.db");
        private static string _WelbeTiaXMLPath = Environment.ExpandEnvironmentVariables("%AppData%\\Netfabb\\welbetia.xml");
        /// <summary>
        /// Shared by both lookup methods; each reloads it from disk, so results reflect the file at
        /// call time.
        /// </summary>
        private static XmlDocument _WelbeTiaXML = new XmlDocument();

        /// <summary>
        /// Contains all required values to create an integration workspace in Netfabb
        /// </summary>
        public static Dictionary<string, object> IntegrationWorkspace = new Dictionary<string, object>
            {
                { "MP_ID", "86cd8fdb-2477-4fef-878f-480b8ea4d8c9" },
                { "MP_NAME", "Welbetia Integration - 3Shape Unite" },
                { "MP_DESCRIPTION", "Virtual automated workflow for Welbetia integration of 3Shape Unite print jobs" },
                { "MP_MANUFACTURER", "WelbeTia" },
                { "MP_TECHNOLOGY", "DLP" },
                { "MP_ICON", "" },
                { "MP_PLATFORMSIZE", "133.00|75.00|90.00" },
                { "MP_START_WITH", 1 },
                { "MP_ENGINE", "328c4ba3-5a9e-4747-9138-54832e4d0238" },
                { "MP_WORKSPACE", "28563a2a-1a54-11e9-ab14-d663bd873d93" },
                { "MP_MACHINE_GROUP", "00000000-0000-0000-0000-000000000000" },
                { "MP_TIER", 0 },
                { "MP_LASERCOUNT", 0 },
                { "MP_ORDER_INDEX", 0 },
                { "MP_SETTINGS", "<root></root>\r\n" },
                { "MP_SUPPORTSCRIPT", "" },
                { "MP_REPAIRSCRIPT", "" },
                { "MP_DEFAULT_PARTS", "" },
            };

        #endregion

        #region Properties

        public static bool IsApplicationInstalled(RSComponent component)
        {
            // True only when a path is configured and a file exists there; the file itself is not
            // inspected.
            return !string.IsNullOrEmpty(component.PathApplication) && File.Exists(component.PathApplication);
        }

        public static bool IsApplicationRunning
        {
            get
            {
                // Matched by process name without extension; with several instances the first in
                // the returned array is kept.
                var processList = System.Diagnostics.Process.GetProcessesByName("netfabb");

                if (processList.Length > 0)
                {
                    _Process = processList[0];
                    return true;
                }

                return false;
            }
        }

        #endregion

        /// <summary>
        /// Establish connection to SQLite database of Netfabb, or null when the database file does not exist
        /// </summary>
        private static SqliteConnection ConnectToConfigDB()
        {
            // The caller owns the returned open connection; every caller in this class disposes it
            // through a using block.
            if (File.Exists(_ConfigDatabasePath))
            {
                var connection = new SqliteConnection("Data Source=" + _ConfigDatabasePath);
                connection.Open();
                return connection;
            }
            return null;
        }

        /// <summary>
        /// Gets all workspaces which start an application on launch
        /// </summary>
        public static List<string> GetStartUpWorkspaces()
        {
            var ids = new List<string>();
            // A using block accepts a null resource, so the null check inside can return the empty
            // list safely.
            using (var connection = ConnectToConfigDB())
            {
                if (connection == null)
                    return ids;
                var command = connection.CreateCommand();
                command.CommandText = "SELECT MP_ID FROM MACHINE_POOL_MACHINE";
                // Any row with a positive start flag counts; IntegrationWorkspace sets
                // MP_START_WITH to 1.
                command.CommandText += " WHERE MP_START_WITH > 0";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ids.Add(reader["MP_ID"].ToString());
                    }
                }
                connection.Close();
            }
            return ids;
        }

        /// <summary>
        /// Update column values for workspaces
        /// </summary>
        /// <param name="workspaceIDs">Corresponding workspaces</param>
        /// <param name="columnValues">Column values to be updated</param>
        public static void SetWorkspaces(List<string> workspaceIDs, Dictionary<string, object> columnValues)
        {
            // An empty id list skips the database entirely.
            if (workspaceIDs.Count > 0)
            {
                using (var connection = ConnectToConfigDB())
                {
                    if (connection == null)
                        return;
                    var command = connection.CreateCommand();
                    command.CommandText = "UPDATE MACHINE_POOL_MACHINE SET ";
                    var valueIndex = 0;
                    // Column names are inserted as text and values are bound as parameters.
                    // Example: {MP_START_WITH: 0} with two ids gives "UPDATE MACHINE_POOL_MACHINE
                    // SET MP_START_WITH=@value0 WHERE MP_ID IN(@id0,@id1)".
                    foreach (var columnName in columnValues)
                    {
                        command.CommandText += columnName.Key + "=";
                        command.CommandText += "@value" + valueIndex + ",";
                        command.Parameters.AddWithValue("@value" + valueIndex, columnName.Value);
                        valueIndex++;
                    }
                    // Strips the comma left after the last assignment.
                    command.CommandText = command.CommandText.Remove(command.CommandText.Length - 1);
                    var idParameters = new List<string>();
                    for (var idIndex = 0; idIndex < workspaceIDs.Count; idIndex++)
                    {
                        idParameters.Add("@id" + idIndex);
                        command.Parameters.AddWithValue("@id" + idIndex, workspaceIDs[idIndex]);
                    }
                    command.CommandText += " WHERE MP_ID IN(" + string.Join(",", idParameters) + ")";
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Insert a complete workspace definition into the Netfabb configuration database
        /// </summary>
        /// <param name="workspaceDefinition">The workspace definition to be inserted</param>
        public static bool InsertWorkspace(Dictionary<string, object> workspaceDefinition)
        {
            var isValid = false;
            if (workspaceDefinition.Count > 0)
            {
                using (var connection = ConnectToConfigDB())
                {
                    if (connection == null)
                        return isValid;
                    var command = connection.CreateCommand();
                    command.CommandText = "INSERT INTO MACHINE_POOL_MACHINE";
                    // Parameter names mirror the keys. Example: keys A and B give "(A,B) VALUES
                    // (@A,@B)", bound as @A and @B below.
                    command.CommandText += " (" + string.Join(",", workspaceDefinition.Keys) + ")";
                    command.CommandText += " VALUES (@" + string.Join(",@", workspaceDefinition.Keys) + ")";

                    foreach (var columnName in workspaceDefinition)
                    {
                        // string maps to Text, byte[] maps to Blob, and any other type is bound as
                        // Integer. Values must be non-null, since GetType is called on each one.
                        var sqliteType = columnName.Value.GetType() == typeof(string) ? SqliteType.Text : columnName.Value.GetType() == typeof(byte[]) ? SqliteType.Blob : SqliteType.Integer;
                        command.Parameters.Add(new SqliteParameter("@" + columnName.Key, columnName.Value)
                        {
                            SqliteType = sqliteType
                        });
                    }
                    command.ExecuteNonQuery();
                    // Reached only if the insert ran; database errors throw instead of returning
                    // false.
                    isValid = true;
                }
            }
            return isValid;
        }

        public static bool IntegrationWorkspaceExists()
        {
            var exists = false;
            using (var connection = ConnectToConfigDB())
            {
                if (connection == null)
                    return exists;
                var command = connection.CreateCommand();
                command.CommandText = "SELECT MP_ID FROM MACHINE_POOL_MACHINE";
                command.CommandText += " WHERE MP_ID = @id";
                command.Parameters.AddWithValue("@id", IntegrationWorkspace["MP_ID"]);
                // ExecuteScalar returns null when no row matches, so a non-null result means the
                // row exists.
                exists = command.ExecuteScalar() != null;
            }
            return exists;
        }

        public static void CreateIntegrationWorkspace()
        {
            // The result is discarded; nothing is inserted when the database file is absent.
            InsertWorkspace(IntegrationWorkspace);
        }

        #region Methods

        public static bool StartApplication(RSComponent component)
        {
            // After the fixed sleep, the check matches by process name, so any running instance
            // counts, not only the one just started.
            _Process = System.Diagnostics.Process.Start(component.PathApplication);
            System.Threading.Thread.Sleep(_WaitAfterApplicationStart);

            return IsApplicationRunning;
        }

        /// <summary>
        /// Brings project application to the front.
        /// </summary>
        public static void ActivateApplication()
        {
            if (IsApplicationRunning)
            {
                // _Process was just refreshed by IsApplicationRunning; SetForegroundWindow's
                // result is ignored, so a missing or zero window handle goes unnoticed.
                SetForegroundWindow(_Process.MainWindowHandle);
            }
        }

        /// <summary>
        /// Get all known machine configurations.
        /// </summary>
        public static Dictionary<string, string> GetMachineConfigurations()
        {
            var machines = new Dictionary<string, string>();

            if (File.Exists(_WelbeTiaXMLPath))
            {
                _WelbeTiaXML.Load(_WelbeTiaXMLPath);

                if (_WelbeTiaXML.HasChildNodes)
                {
                    // Expects a "root" element containing machinelibrary children that each have
                    // name and identifier; a missing root or child element throws. The result maps
                    // name to identifier, and a repeated name keeps the last identifier.
                    var machineNodes = _WelbeTiaXML.SelectSingleNode("root").SelectNodes("machinelibrary");
                    foreach (XmlNode machine in machineNodes)
                    {
                        machines[
                            machine.SelectSingleNode("name").InnerText] =
                                machine.SelectSingleNode("identifier").InnerText;
                    }
                }
            }

            return machines;
        }

        /// <summary>
        /// Get all known material configurations.
        /// </summary>
        public static Dictionary<string, string> GetMaterialConfigurations(string machineIdentifier = "")
        {
            var materialConfigurations = new Dictionary<string, string>();

            if (File.Exists(_WelbeTiaXMLPath))
            {
                _WelbeTiaXML.Load(_WelbeTiaXMLPath);

                if (_WelbeTiaXML.HasChildNodes)
                {
                    var materialConfigNodes = _WelbeTiaXML.SelectSingleNode("root").SelectNodes("configuration");

                    foreach (XmlNode materialConfig in materialConfigNodes)
                    {
                        // An empty machineIdentifier returns every configuration; otherwise only
                        // entries whose machineidentifier text matches exactly. The result maps
                        // name to materialidentifier.
                        if (string.IsNullOrEmpty(machineIdentifier) || materialConfig.SelectSingleNode("machineidentifier").InnerText == machineIdentifier)
                        {
                            materialConfigurations[
                                materialConfig.SelectSingleNode("name").InnerText] =
                                    materialConfig.SelectSingleNode("materialidentifier").InnerText;
                        }
                    }
                }
            }

            return materialConfigurations;
        }

        #endregion

    }
}
