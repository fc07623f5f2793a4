/*
 * Holds the settings of one slicer component and runs a generic host with a GrpcServiceWorker for
 * it on a dedicated thread. Start builds a new host each time, Stop waits for it to stop and
 * disposes it, and Restart chains the two with a pause. ComponentType is derived from the
 * executable's file name, and Start uses it to default PrinterType.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace WelbeTia.Integration.Server
{
    /// <summary>
    /// Class for managing Welbetia components
    /// </summary>
    public class RSComponent : IDisposable
    {
        #region Fields

        /// <summary>
        /// Kept from the last Start, so that Restart can pass the same console again.
        /// </summary>
        private FormConsole Console;
        private IHost ServiceHost;
        private System.Threading.Thread ThreadService;

        #endregion Fields

        #region Properties

        public string Name { get; set; }
        public int Port { get; set; }
        public string PathApplication { get; set; }
        public string PathInput { get; set; }
        public string Comment { get; set; }
        public bool AutoStart { get; set; }

        /// <summary>
        /// Compares only the file name, case-insensitively. For example, "C:\Apps\NetFabb.exe"
        /// gives Netfabb, and an empty path gives Unknown.
        /// </summary>
        public ComponentType ComponentType        
        {
            get
            {
                if (Path.GetFileName(PathApplication).ToLower() == "netfabb.exe")
                    return ComponentType.Netfabb;
                if (Path.GetFileName(PathApplication).ToLower() == "rsprintstudio.exe")
                    return ComponentType.PrintStudio;
                return ComponentType.Unknown;
            }
        }

        /// <summary>
        /// The thread spends most of its time blocked inside Run, in WaitSleepJoin. After Run
        /// returns, the thread is Stopped and this becomes false.
        /// </summary>
        public bool IsRunning
        {
            get
            {                
                return (ThreadService != null && 
                       (ThreadService.ThreadState == System.Threading.ThreadState.Running || 
                        ThreadService.ThreadState == System.Threading.ThreadState.WaitSleepJoin));
            }
        }

        /// <summary>
        /// Machine model identifier (e.g. PrintStudio)
        /// </summary>
        public string PrinterType { get; set; }

        /// <summary>
        /// Maps an indication to a material configuration name. RSJobManager reads it when it
        /// validates Netfabb jobs.
        /// </summary>
        public Dictionary<string, string> Indications { get; set; }

        #endregion Properties

        #region Construction

        public RSComponent()
        {
            this.Console = null;
            this.Name = "";
            this.Port = 0;
            this.PathApplication = "";
            this.PathInput = "";
            this.Comment = "";
            this.AutoStart = true;
            this.PrinterType = "";
            this.Indications = new Dictionary<string, string>();
        }

        /// <summary>
        /// Stops the host and then resets the fields to the constructor defaults. Indications is
        /// cleared rather than replaced.
        /// </summary>
        public void Dispose()
        {
            Stop();
            this.Console = null;
            this.ServiceHost = null;
            this.ThreadService = null;
            this.Name = "";
            this.Port = 0;
            this.PathApplication = "";
            this.PathInput = "";
            this.Comment = "";
            this.AutoStart = true;
            this.PrinterType = "";
            this.Indications.Clear();
        }

        #endregion Construction

        #region Service Management

        public void Start(FormConsole console = null)
        {
            // A second Start while the thread is alive does nothing, so no second host is built.
            if(!IsRunning)
            {
                this.Console = (console != null) ? console : this.Console;
                // Only PrintStudio components with an empty PrinterType get a default.
                // RSJobManager reports this value as the machine model id.
                this.PrinterType = (this.PrinterType == "" && this.ComponentType == ComponentType.PrintStudio) ? "PrintStudio" : this.PrinterType;

                // Run blocks until the host stops, so each component runs its own host on a
                // dedicated thread. The host is built here, so that a Stop right after this Start
                // stops this host and not the one of an earlier run.
                var serviceHost = this.ServiceHost = CreateWindowsService().Build();
                this.ThreadService = new System.Threading.Thread(() =>
                {
                    serviceHost.Run();
                });
                this.ThreadService.Start();
            }
        }

        /// <summary>
        /// Acts only while the host thread is running, and waits until the host has stopped before
        /// it is disposed. Exceptions from stopping or disposing are discarded so that Dispose can go
        /// on to reset the fields.
        /// </summary>
        public void Stop()
        {
            if (IsRunning)
            {
                try
                {                    
                    if (this.ServiceHost != null)
                    {
                        // Blocks until the host has stopped. Run then returns and the thread ends.
                        this.ServiceHost.StopAsync().Wait();
                        this.ServiceHost.Dispose();
                    }                    
                }
                catch(Exception)
                {
                }
            }
        }

        public void Restart()
        {
            // If Stop failed silently and the thread is still alive, the Start below does nothing.
            this.Stop();
            System.Threading.Thread.Sleep(1000);
            this.Start(this.Console);
        }

        /// <summary>
        /// Registers the worker, points event-log output at the service log name and source, and
        /// marks the host for running as a Windows service.
        /// </summary>
        private IHostBuilder CreateWindowsService()
        {
            return Host.CreateDefaultBuilder()
                .ConfigureServices((hostContext, services) =>
                {                    
                    // A factory is needed so that each worker receives this component together
                    // with its logger.
                    services.AddHostedService<GrpcServiceWorker>(serviceProvider =>
                        {
                            var logger = serviceProvider.GetService<ILogger<GrpcServiceWorker>>();
                            return new GrpcServiceWorker(logger, this);
                        }).Configure<Microsoft.Extensions.Logging.EventLog.EventLogSettings>(logConfig =>
                     {
                         logConfig.LogName = ServiceConstants.ServiceLogName;
                         logConfig.SourceName = ServiceConstants.ServiceLogSourceName;
                     });
                }).ConfigureLogging(options =>
                {
                    options.AddFilter<Microsoft.Extensions.Logging.EventLog.EventLogLoggerProvider>(level =>
                    {
                        // Debug messages never reach the Windows event log. Other logging
                        // providers are not affected by this filter.
                        return level >= LogLevel.Information;
                    });
                }).UseWindowsService();
        }        

        #endregion Service Management
    }
}
