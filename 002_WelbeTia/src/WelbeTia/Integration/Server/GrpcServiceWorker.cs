/*
 * Hosted background service that runs the gRPC server and a UDP discovery server side by side on
 * the component's port. ExecuteAsync completes only when both tasks end. The first is the server's
 * ShutdownTask, which finishes after cancellation triggers ShutdownAsync; the second is the
 * discovery server's task, which receives the same token. Both the integration service and the
 * version-check service are bound to the one server.
 */
using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Hosting;
using System.Collections.Generic;
using ThreeShape.CAMair.Api.Protocol;
using ThreeShape.CAMair.Api.Protocol.V1;

namespace WelbeTia.Integration.Server
{
    public class GrpcServiceWorker: BackgroundService
    {
        private readonly ILogger<GrpcServiceWorker> _Logger;
        private readonly RSComponent _Component;

        public GrpcServiceWorker(ILogger<GrpcServiceWorker> logger, RSComponent host)
        {
            _Logger = logger;
            _Component = host;
        }

        protected override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            return Task.WhenAll(new[]
            {
                GetGrpcServerExecutionTask(stoppingToken),
                GetNetworkDiscoveryExecutionTask(stoppingToken)
            });
        }

        private Task GetGrpcServerExecutionTask(CancellationToken cancellationToken)
        {
            var channelOptions = new List<ChannelOption>
            {
                new ChannelOption("grpc.max_receive_message_length", ServiceConstants.MaxMessageLength) // Raise channel size 128MB due to FPS being larger than the 4MB limit
            };

            // Listens on all IPv4 interfaces with insecure credentials, i.e. without TLS.
            var server = new Grpc.Core.Server(channelOptions)
            {
                Services =
                    {
                        CAMairIntegration.BindService(new CAMairIntegrationGrpcServer(new RSJobManager(_Component, (s) => _Logger.ParsedLog(s, _Component)))),
                        CAMairMajorVersionCheck.BindService(new CAMairMajorVersionCheckGrpcServer())
                    },
                Ports = { new ServerPort("0.0.0.0", _Component.Port, ServerCredentials.Insecure) }
            };

            // The cancellation callback is registered after Start; if the token is already
            // cancelled, Register runs the callback at once and the server shuts down immediately.
            server.Start();

            _Logger.Log(LogLevel.Information, $"Started at port {_Component.Port}...", _Component);

            //Listen for server close event here
            cancellationToken.Register(() => //cancellationToken.Register also fits to stoppingToken from the OS service
            {
                // ShutdownAsync is not awaited, so the stop message can be logged before shutdown
                // finishes; completion is observed through ShutdownTask below.
                server.ShutdownAsync();
                _Logger.Log(LogLevel.Information, $"Stopped - port {_Component.Port} closed", _Component);
            });

            // Returning ShutdownTask keeps ExecuteAsync pending until the server has actually
            // stopped.
            return server.ShutdownTask;
        }

        private Task GetNetworkDiscoveryExecutionTask(CancellationToken cancellationToken)
        {
            // Add our server discovery on the same port as GRPC server. Because it uses UDP the port should be open for both TCP and UDP
            var serverComponentDiscoveryServer = new PartnerComponentDiscoveryServer(_Logger, _Component);
            return serverComponentDiscoveryServer.Start(_Component.Port, cancellationToken);
        }
    }
}
