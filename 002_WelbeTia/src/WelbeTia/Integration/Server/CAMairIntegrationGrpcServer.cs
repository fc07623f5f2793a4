/*
 * Implements the CAMairIntegration gRPC service by forwarding each call to one RSJobManager.
 * Connect answers immediately with the protocol version and the manager's machine ids and display
 * name. StartJob reads the entire client stream into a key-to-JobData dictionary, hands it to the
 * manager in a single call, and then streams back one response per returned key. GetNeededData and
 * GetJobStatuses pass the request straight to the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using ThreeShape.CAMair.Api.Protocol.V1;

namespace WelbeTia.Integration.Server
{
    /// <summary>
    /// CAMairIntegration service implementation
    /// </summary>
    class CAMairIntegrationGrpcServer: CAMairIntegration.CAMairIntegrationBase
    {
        private readonly RSJobManager _jobManager;

        public CAMairIntegrationGrpcServer(RSJobManager jobManager)
        {
            _jobManager = jobManager;
        }

        public override Task<ConnectResponse> Connect(ConnectRequest request, ServerCallContext context)
        {
            return Task.FromResult(new ConnectResponse()
            {
                ServerProtocolVersion = (int)MinorVersion.Current,
                MachineIds = { _jobManager.MachineIds }, 
                PicCustomName = _jobManager.MachineDisplayName
            });
        }

        public override async Task<GetNeededDataResponse> GetNeededData(GetNeededDataRequest request, ServerCallContext context)
        {
            return await _jobManager.GetNeededData(request);
        }

        public override async Task StartJob(IAsyncStreamReader<StartJobRequest> requestStream, IServerStreamWriter<StartJobResponse> responseStream, ServerCallContext context)
        {
            // Accumulate the keys and JobData from stream. The StartJob request stream contains two separate requests for each Key-JobData pair. The first message of the pair only contains the Key,
            // while the second one just has JobData populated, so JobData belongs to the last key received.
            var accumulatedData = new Dictionary<string, JobData>();
            // key survives across messages, so a message with only JobData attaches to the most
            // recent key; data arriving before any key is stored under "".
            var key = "";
            while (await requestStream.MoveNext())
            {
                key = requestStream.Current.Key != "" ? requestStream.Current.Key : key;
                // A key-only message stores its unset JobData (null), and the following data
                // message replaces that null. Once a key holds non-null data, any further JobData
                // for it is ignored.
                if (!accumulatedData.TryGetValue(key, out var jobData) || jobData == null)
                {
                    accumulatedData[key] = requestStream.Current.JobData;
                }
            }

            var startJobResponses = _jobManager.StartJob(accumulatedData);

            // Send job statuses back to client
            foreach (var (requestKey, jobId) in startJobResponses.Select(p => (p.Key, p.Value)))
            {
                await responseStream.WriteAsync(new StartJobResponse() { JobId = jobId, Key = requestKey });
            }
        }

        public override async Task GetJobStatuses(JobStatusRequest request, IServerStreamWriter<JobStatusResponse> responseStream, ServerCallContext context)
        {
            await _jobManager.SendJobStatusUpdatesForJob(request.JobId, responseStream);
        }
    }
}
