using Google.Protobuf.WellKnownTypes;
using Grpc.Core;

using ThreeShape.CAMair.Api.Protocol.V1;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;

using WelbeTia.Filetypes.RShapeSTL;
using WelbeTia.Integration.Server.Utils;
using WelbeTia.Interfaces;

namespace WelbeTia.Integration.Server
{
    /// <summary>
    /// Keeps the per-part job status for one component and turns received jobs into a job package
    /// for that component's slicing application.
    /// </summary>
    public class RSJobManager
    {
        private RSComponent _Component;
        private readonly Action<string> _Log;

        /// <summary>
        /// Unique identifiers of the machine.
        /// </summary>
        public List<MachineIdentifier> MachineIds
        {
            get
            {
                // Built fresh on every read, so MachineModelId follows the component's current
                // PrinterType.
                return new List<MachineIdentifier>
                {
                    new()
                    {
                        MachineModelId = _Component.PrinterType,
                        ManufacturerId = "WelbeTia"
                    }
                };
            }
        }


        /// <summary>
        /// Unique identifiers of the manufacturer of the machine.
        /// </summary>
        public List<string> ManufacturerIds
        {
            get
            {
                return new List<string>
                {
                    "WelbeTia"
                };
            }
        }

        /// <summary>
        /// Container for collection of status message per part.
        /// </summary>
        private Dictionary<string, JobStatusResponse> _PartStatusCollection = new Dictionary<string, JobStatusResponse>();

        /// <summary>
        /// The name of the machine set by the user on the machine display.
        /// </summary>
        public string MachineDisplayName = string.Empty;

        /// <summary>
        /// MachineDisplayName is copied once here; renaming the component later does not change it.
        /// </summary>
        public RSJobManager(RSComponent component, Action<string> log)
        {
            _Component = component;
            this._Log = log;
            this.MachineDisplayName = component.Name;
        }

        /// <summary>
        /// Returns which data is needed for a job.
        /// </summary>
        /// <param name="request">
        /// a valid <see cref="GetNeededDataRequest"/> object
        /// </param>
        /// <returns>
        /// a <see cref="Task"/> object with a <see cref="GetNeededDataResponse"/> object.
        /// </returns>
        public async Task<GetNeededDataResponse> GetNeededData(GetNeededDataRequest request)
        {

            // Mesh, mount direction and material are always requested, whatever the request holds.
            // StartJob reads the mesh, the optional mount direction and the first item's
            // Material.Id.
            return new GetNeededDataResponse() { Mesh = true, MountDirection = true, Material = true };
        }

        /// <summary>
        /// Sends Job status update for the part Id passed as a parameter.
        /// </summary>
        /// <param name="partId"> Part Id being sent. </param>
        /// <param name="responseStream"> Stream used to send responses. </param>
        /// <returns></returns>
        public async Task SendJobStatusUpdatesForJob(string partId, IServerStreamWriter<JobStatusResponse> responseStream)
        {

            // An unknown part id gets a NotImplemented response with no error, and that response
            // is not stored. Exactly one message is written per call.
            var jobStatusForPartId = (_PartStatusCollection.ContainsKey(partId) ? _PartStatusCollection[partId] : null) ?? new JobStatusResponse
            {
                TimeStamp = Timestamp.FromDateTime(DateTime.UtcNow),
                CurrentStatus = JobStatus.NotImplemented,
                JobStatusErrorData = new JobStatusErrorData
                {
                    Category = ErrorCategory.NotUsed,
                    ErrorId = string.Empty,
                    ErrorDetails = string.Empty
                }
            };


            await responseStream.WriteAsync(jobStatusForPartId);
        }

        /// <summary>
        /// Sets the <see cref="JobStatus"/> message for the part id and stores it in container of status messages.
        /// Prepares <see cref="JobStatus"/> response with timestamp of current message set.
        /// </summary>
        /// <param name="partId"> Part Id being updated. </param>
        /// <param name="status"> CAMair import job status for the part. </param>
        /// <param name="errorCategory"> Error category. Sent as ErrorCategory.NotUsed if job status is not JobFailed. </param>
        /// <param name="errorId"> Error id. Sent as empty string if job status is not JobFailed. </param>
        /// <param name="errorDetails"> Error details. Sent as empty string if job status is not JobFailed.</param>
        public void SetJobPartStatus(string partId, JobStatus status, ErrorCategory errorCategory = ErrorCategory.NotUsed, string errorId = "", string errorDetails = "")
        {
            // An existing response is updated in place. Message always mirrors errorDetails, and
            // the error data is replaced on every call.
            var jobpartStatus = _PartStatusCollection.ContainsKey(partId) ? _PartStatusCollection[partId] : new JobStatusResponse();
            jobpartStatus.TimeStamp = Timestamp.FromDateTime(DateTime.UtcNow);
            jobpartStatus.CurrentStatus = status;
            jobpartStatus.Message = errorDetails;

            jobpartStatus.JobStatusErrorData = new JobStatusErrorData
            {
                Category = errorCategory,
                ErrorId = errorId,
                ErrorDetails = errorDetails
            };

            _PartStatusCollection[partId] = jobpartStatus;
        }

        /// <summary>
        /// Sets the <see cref="JobStatus"/> message for the part id's and stores it in container of status messages.
        /// Prepares <see cref="JobStatus"/> response with timestamp of current message set.
        /// </summary>
        /// <param name="partIds"> List of part id's being updated. </param>
        /// <param name="status"> CAMair import job status for the part available at all part id's passed in partIds list. </param>
        /// <param name="errorCategory"> Error category. Sent as ErrorCategory.NotUsed if job status is not JobFailed. </param>
        /// <param name="errorId"> Error id. Sent as empty string if job status is not JobFailed. </param>
        /// <param name="errorDetails"> Error details. Sent as empty string if job status is not JobFailed.</param>
        public void SetJobPartStatus(List<string> partIds, JobStatus status, ErrorCategory errorCategory = ErrorCategory.NotUsed, string errorId = "", string errorDetails = "")
        {
            // An empty list changes nothing.
            foreach (var partId in partIds)
            {
                SetJobPartStatus(partId, status, errorCategory, errorId, errorDetails);
            }
        }

        /// <summary>
        /// Triggers a print job.
        /// </summary>
        /// <param name="items">
        /// Print job data.
        /// </param>
        /// <returns>
        /// The created parts (name and part id).
        /// </returns>
        public Dictionary<string, string> StartJob(Dictionary<string, JobData> items)
        {
            // Maps each received item name to the package file name without extension. These
            // values are the ids used for status tracking, and the keys cannot repeat because they
            // come from the items keys.
            var createdParts = new Dictionary<string, string>();
            List<RShapePart> parts = new List<RShapePart>();

            // The status stays NotImplemented unless material validation or the forward fails; a
            // successful forward does not change it.
            var jobstatus = JobStatus.NotImplemented;
            var resultInfo = "";

            if (items.Count > 0)
            {
                _Log($"Received {items.Count} item(s)...");

                foreach (var (name, jobData) in items.Select(p => (p.Key, p.Value)))
                {
                    var part = CreateRShapeSTLPart(name, jobData);
                    parts.Add(part);
                    createdParts.Add(part.Name, Path.GetFileNameWithoutExtension(part.Filename));

                    _Log($"... part '{part.Name}' (Id: {part.Id})...");
                }

                // Update joblist
                SetJobPartStatus(createdParts.Values.ToList(), jobstatus);

                // Create job package - either .rshapesln or .rshapestl
                if ((this._Component.PathApplication != "") && (this._Component.PathInput != ""))
                {
                    _Log("Create job package...");

                    using RShapeSTL rshapeSTL = CreateRShapeSTL(parts);
                    // Netfabb
                    if (_Component.ComponentType == ComponentType.Netfabb)
                    {
                        // Validate job
                        rshapeSTL.MachineConfiguration = _Component.Name;
                        // Items is non-empty here, and the material of the first item alone is
                        // checked for the whole package. Its Material must be set.
                        var jobPart = items.FirstOrDefault();
                        bool validateresult = this.AssignMaterialConfiguration(rshapeSTL, jobPart.Value.Material.Id, out resultInfo);
                        if (validateresult)
                        {
                            _Log($"...created and validated (Id: {rshapeSTL.Name})");

                            // Forward to slicer; a package that does not reach it fails the job
                            if (!ForwardToSlicer(rshapeSTL))
                                jobstatus = JobStatus.JobFailed;

                            rshapeSTL.Dispose();
                        }
                        else
                        {
                            _Log("Error: Validation failed - " + resultInfo);
                            jobstatus = JobStatus.JobFailed;
                        }
                    }
                    // PrintStudio
                    else if (_Component.ComponentType == ComponentType.PrintStudio)
                    {
                        // Forward to slicer; a package that does not reach it fails the job
                        if (!ForwardToSlicer(rshapeSTL))
                            jobstatus = JobStatus.JobFailed;

                        rshapeSTL.Dispose();
                    }
                    else
                    {
                        // For an unknown component type nothing is forwarded, and the parts keep
                        // status NotImplemented.
                        _Log("Error: Received job not processed - Slicing application for component seems invalid");
                    }
                }
                else
                {
                    _Log("Error: Received job not processed - Netfabb settings not defined");
                }
            }

            // Writes the final status for every created part. With no items, createdParts is empty
            // and no status is recorded. The error id is set only for a failed job.
            SetJobPartStatus(createdParts.Values.ToList(), jobstatus, ErrorCategory.NotUsed, jobstatus == JobStatus.JobFailed ? "1" : "", resultInfo);
            return createdParts;
        }

        /// <summary>
        /// Creates a job package from the given parts.
        /// </summary>
        /// <param name="parts">
        /// The data used to create a print job.
        /// </param>
        /// <returns>
        /// The <see cref="RShapeSTL"/>.
        /// </returns>
        private RShapeSTL CreateRShapeSTL(List<RShapePart> parts)
        {
            RShapeSTL rShapeSTL = new RShapeSTL("3Shape", "Unite", Assembly.GetExecutingAssembly().GetName().Version.ToString(), "", "", false, false);
            // A new GUID per package, so every job gets its own package name.
            rShapeSTL.Name = Guid.NewGuid().ToString();
            rShapeSTL.AddParts(parts);
            return rShapeSTL;
        }
        /// <summary>
        /// Every part gets a new GUID even when the same name arrives again in another job. Type is
        /// the enum name of the indication type.
        /// </summary>
        private RShapePart CreateRShapeSTLPart(string name, JobData jobData)
        {
            RShapePart rShapePart = new RShapePart();
            rShapePart.Name = name;
            rShapePart.Id = Guid.NewGuid().ToString();
            rShapePart.Type = jobData.JobDescription.IndicationType.ToString();
            // ms is passed by ref, so ModelToSTL may replace it. The bytes are read from ms after
            // the call.
            var ms = new MemoryStream();
            FileUtils.ModelToSTL(jobData.Mesh, ref ms);
            rShapePart.STL = ms.ToArray();
            ms.Close();
            // Orientation is set only when a mount direction was sent; otherwise the part keeps
            // its default.
            if (jobData.MountDirection != null)
            {
                rShapePart.Orientation = new PartOrientation()
                {
                    X = jobData.MountDirection.X,
                    Y = jobData.MountDirection.Y,
                    Z = jobData.MountDirection.Z
                };
            }
            return rShapePart;
        }

        /// <summary>
        /// This function sets the material configuration for a Netfabb job.
        /// </summary>
        /// <remarks>Material configurations are not supported by PrintStudio</remarks>
        /// <param name="job">The print job.</param>
        /// <param name="failInformation"></param>
        /// <returns> The <see cref="bool"/>. </returns>
        private bool AssignMaterialConfiguration(RShapeSTL job, string materialIdentifier3Shape, out string failInformation)
        {
            failInformation = "";
            bool result = false;
            if (job != null)
            {
                if (job.Indication != "")
                {
                    result = true;
                    // Check for matching material configuration
                    if (materialIdentifier3Shape != "" && this._Component.Indications.ContainsKey(job.Indication))
                    {
                        string materialConfiguration = this._Component.Indications[job.Indication];
                        if (materialConfiguration != "")
                        {
                            NetfabbInterface.GetMaterialConfigurations("").TryGetValue(materialConfiguration, out string configurationMaterial);
                            if (!string.IsNullOrEmpty(configurationMaterial))
                            {
                                // Check material configuration
                                if (!configurationMaterial.StartsWith(materialIdentifier3Shape))
                                {
                                    failInformation = $"Component material configuration '{materialConfiguration}' does not match required base material";
                                    result = false;
                                }
                                else
                                {
                                    job.MaterialConfiguration = materialConfiguration;
                                }
                            }
                            else
                            {
                                failInformation = $"Component material configuration '{materialConfiguration}' does not exist in Netfabb";
                                result = false;
                            }
                        }
                    }
                }
                else
                {
                    failInformation = "No indication found in job package";
                }
            }
            else
            {
                failInformation = "No job package available";
            }
            return result;
        }

        /// <summary>
        /// This function forwards a print job to a slicing application (e.g. Netfabb).
        /// </summary>
        /// <param name="rshapeSTL"> The print job. </param>
        private bool ForwardToSlicer(RShapeSTL rshapeSTL)
        {
            var result = false;

            // Netfabb
            if (this._Component.ComponentType == ComponentType.Netfabb)
            {
                // Check installation
                if (NetfabbInterface.IsApplicationInstalled(_Component))
                {
                    try
                    {
                        // Workaround, because Netfabb permanently asks if the workspaces should restored to the last workspaces or kept integration workspace (?)
                        #region Workaround: Netfabb Workspaces

                        if (NetfabbInterface.IsApplicationRunning == false)
                        {
                            #region Integration Workspace: Check existence and create (if not existing)

                            if (NetfabbInterface.IntegrationWorkspaceExists() == false)
                            {
                                NetfabbInterface.CreateIntegrationWorkspace();
                            }

                            #endregion Integration Workspace: Check existence and create (if not existing)

                            #region Start Netfabb and setup workspaces

                            // Get current settings which workspace should be loaded on startup
                            var workspacesStartUp = NetfabbInterface.GetStartUpWorkspaces();

                            // Disable startup behavior for all workspaces
                            NetfabbInterface.SetWorkspaces(workspacesStartUp, new Dictionary<string, object>() { { "MP_START_WITH", 0 } });

                            // Set startup behavior only for WelbeTia Integration workspace
                            string workspaceId = NetfabbInterface.IntegrationWorkspace["MP_ID"].ToString();
                            // The order matters. All former startup workspaces are switched off
                            // and only the integration workspace is switched on before Netfabb
                            // starts, then the settings are restored after the start.
                            NetfabbInterface.SetWorkspaces(new List<string>() { workspaceId }, new Dictionary<string, object>() { { "MP_START_WITH", 1 } });

                            // Start Netfabb
                            _Log("Starting Netfabb...");

                            // Workaround - Netfabbs workspace manager shows dialog in wrong monitor (if used multiple monitors), so we manage Netfabbs start within the integration
                            NetfabbInterface.StartApplication(_Component);

                            // Revert original startup behavior
                            NetfabbInterface.SetWorkspaces(workspacesStartUp, new Dictionary<string, object>() { { "MP_START_WITH", 1 } });
                            // This runs after the restore above, so the integration workspace
                            // always ends with MP_START_WITH 0, even if it was a startup workspace
                            // before.
                            NetfabbInterface.SetWorkspaces(new List<string>() { workspaceId }, new Dictionary<string, object>() { { "MP_START_WITH", 0 } });

                            #endregion Start Netfabb and setup workspaces
                        }

                        #endregion Workaround: Netfabb Workspaces

                        // A failed start is only logged; the package is still written to the input
                        // directory.
                        if (NetfabbInterface.IsApplicationRunning == false)
                        {
                            _Log($"Error: Netfabb could not be started - check your environment");
                        }

                        // Forward
                        if (Directory.Exists(_Component.PathInput))
                        {
                            // Delete all files in JobInput directory
                            var files = Directory.GetFiles(_Component.PathInput, "*.rshapestl");
                            // When at least one .rshapestl file is present, the whole directory is
                            // emptied, including files of any type and all subdirectories.
                            if (files.Length > 0)
                            {
                                CleanDirectory(_Component.PathInput);
                            }

                            // Save STL
                            string filename = Path.Combine(_Component.PathInput, rshapeSTL.Filename);
                            // The application is activated whether or not the save succeeded.
                            if (rshapeSTL.SaveToFile(filename))
                            {
                                _Log("Job package forwarded to Netfabb: '" + _Component.PathInput + "'");
                                result = true;
                            }
                            else
                            {
                                _Log($"Error: Job package could not be forwarded to Netfabb");
                            }

                            // Activate Netfabb
                            NetfabbInterface.ActivateApplication();
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception is logged, and the method returns false.
                        _Log($"Error: Print job not created - {e.Message}");
                    }
                }
                else
                {
                    _Log($"Error: Netfabb executable could not be found - component settings may be wrong");
                }
            }
            // Printstudio
            else if (this._Component.ComponentType == ComponentType.PrintStudio)
            {
                // Check installation
                if (PrintStudioInterface.IsApplicationInstalled(_Component))
                {
                    try
                    {
                        // Start
                        if (PrintStudioInterface.IsApplicationRunning == false)
                        {
                            // Start PrintStudio
                            _Log("Starting RS Print Studio...");

                            // Workaround - Start Print Studio within the integration
                            PrintStudioInterface.StartApplication(_Component);
                        }

                        if (PrintStudioInterface.IsApplicationRunning == false)
                        {
                            _Log($"Error: RS Print Studio could not be started - check your environment");
                        }

                        // Forward
                        if (Directory.Exists(_Component.PathInput))
                        {
                            // Earlier packages are not deleted on this path, so they stay in the
                            // PrintStudio worklist directory.
                            var files = Directory.GetFiles(_Component.PathInput, "*.rshapestl");

                            // Save STL
                            string filename = Path.Combine(_Component.PathInput, rshapeSTL.Filename);
                            if (rshapeSTL.SaveToFile(filename))
                            {
                                _Log("Job package forwarded to RS Print Studio worklist: '" + _Component.PathInput + "'");   
                                result = true;
                            }
                            else
                            {
                                _Log($"Error: Job package could not be forwarded to RS Print Studio worklist");
                            }

                            // Activate Printstudio
                            PrintStudioInterface.ActivateApplication();
                        }
                    }
                    catch (Exception e)
                    {
                        _Log($"Error: Print job not created - {e.Message}");
                    }
                }
                else
                {
                    _Log($"Error: RS Print Studio executable could not be found - component settings may be wrong");
                }
            }

            return result;
        }

        /// <summary>
        /// Cleans the directory.
        /// </summary>
        /// <param name="directory">The directory.</param>
        private void CleanDirectory(string directory)
        {
            // Deletes recursively. A file that cannot be deleted throws, which aborts the forward
            // before the new package is saved.
            var directoryInfo = new DirectoryInfo(directory);
            foreach (var file in directoryInfo.EnumerateFiles())
            {
                file.Delete();
            }

            foreach (var subDirectory in directoryInfo.EnumerateDirectories())
            {
                subDirectory.Delete(true);
            }
        }
    }
}
