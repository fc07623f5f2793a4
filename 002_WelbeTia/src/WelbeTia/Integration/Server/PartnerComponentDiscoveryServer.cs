using System.Net;
using System.Net.Sockets;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using ThreeShape.CAMair.Api.Protocol;

namespace WelbeTia.Integration.Server;

public class PartnerComponentDiscoveryServer {
  public PartnerComponentDiscoveryServer(ILogger<GrpcServiceWorker> logger, RSComponent host) {
    _Logger = logger;
    _Host = host;
  }

  /// <summary>
  /// Handles one datagram per iteration until cancelled.
  /// </summary>
  public async Task Start(int grpcCommunicationPort, CancellationToken cancellationToken) {
    using var udpClient = new UdpClient {
      ExclusiveAddressUse = false,
      EnableBroadcast = true,
      MulticastLoopback = false
    };

    udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
    udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, (int)NetworkDiscoveryPort.Value));

    udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);


    while (!cancellationToken.IsCancellationRequested) {
      await StartReceivingMessages(udpClient, grpcCommunicationPort, cancellationToken);
    }
  }

  private async Task StartReceivingMessages(UdpClient udpClient, int grpcCommunicationPort, CancellationToken cancellationToken) {
    var receivingTask = udpClient.ReceiveAsync();
    // ReceiveAsync takes no token here, so it is raced against an endless delay tied to the token;
    // on cancellation the method returns and the pending receive is left unawaited. The delay is
    // cancelled once the race is over, so that it does not stay registered on the token.
    using var receiveEnded = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
    var result = await Task.WhenAny(receivingTask, Task.Delay(-1, receiveEnded.Token));
    receiveEnded.Cancel();

    if (result != receivingTask) // Cancelled
      return;

    var message = await receivingTask;
    var remoteIpEndPoint = message.RemoteEndPoint;

    try {
      // Parsing only validates; the request is discarded, and an unparsable packet gets no reply.
      ComponentDiscoveryRequest.Parser.ParseFrom(message.Buffer);
      _Logger.ParsedLog($"Discovered by {remoteIpEndPoint}...", _Host);
    }
    catch (InvalidProtocolBufferException e) {
      _Logger.ParsedLog("Warning: Invalid UDP packet:", _Host);
      _Logger.ParsedLog("Warning: " + e, _Host);
      return;
    }

    var response = new ComponentDiscoveryResponse { Port = grpcCommunicationPort, Host = Dns.GetHostName() };
    var responseBytes = response.ToByteArray();

    // Replies go back to the sender's own endpoint, not as a broadcast.
    await udpClient.SendAsync(responseBytes, responseBytes.Length, remoteIpEndPoint);
  }

  private readonly ILogger<GrpcServiceWorker> _Logger;
  private readonly RSComponent _Host;
}
