// Stand-in for the CAD system, the CAMair client of the integration server: it discovers a
// component over UDP, runs the version check, Connect and GetNeededData, sends ASCII STL files as
// one print job (a key message, then a data message, for each file) and asks for the status of
// every job id it gets back.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using ThreeShape.CAMair.Api.Protocol;
using ThreeShape.CAMair.Api.Protocol.V1;

namespace CadClient
{
    /// <summary>
    /// Exits with code 2 when fewer than six arguments are given; the UDP discovery answer, awaited
    /// for at most three seconds, is only printed, and the gRPC channel uses the host and port from
    /// the command line. The job stream is completed before any job id is read, and the statuses of
    /// the returned ids are then read one job after another.
    /// </summary>
    static class Program
    {
        static async Task<int> Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.WriteLine("usage: CadClient HOST PORT INDICATION MATERIAL-ID MOUNT-X,Y,Z FILE.stl [FILE.stl ...]");
                return 2;
            }
            string host = args[0];
            int port = int.Parse(args[1]);
            var indication = (IndicationType)Enum.Parse(typeof(IndicationType), args[2]);
            double[] mount = Numbers(args[4].Split(','));

            using (var udp = new UdpClient())
            {
                byte[] request = new ComponentDiscoveryRequest().ToByteArray();
                await udp.SendAsync(request, request.Length, host, (int)NetworkDiscoveryPort.Value);
                var answer = udp.ReceiveAsync();
                if (await Task.WhenAny(answer, Task.Delay(3000)) == answer)
                {
                    var discovered = ComponentDiscoveryResponse.Parser.ParseFrom(answer.Result.Buffer);
                    Console.WriteLine($"Discovery: port {discovered.Port}, host {discovered.Host}");
                }
                else
                {
                    Console.WriteLine("Discovery: no answer");
                }
            }

            var channel = new Channel(host, port, ChannelCredentials.Insecure);
            var versions = await new CAMairMajorVersionCheck.CAMairMajorVersionCheckClient(channel).GetSupportedMajorVersionsAsync(new GetSupportedMajorVersionsRequest());
            Console.WriteLine("Supported major versions: " + string.Join(", ", versions.ServerSupportedMajorVersions));

            var client = new CAMairIntegration.CAMairIntegrationClient(channel);
            Console.WriteLine("Connect: " + await client.ConnectAsync(new ConnectRequest()));
            Console.WriteLine("Needed data: " + await client.GetNeededDataAsync(new GetNeededDataRequest()));

            var jobIds = new System.Collections.Generic.List<string>();
            using (var call = client.StartJob())
            {
                // Each item is sent as a pair of messages: first its key alone, then its data alone.
                foreach (string file in args.Skip(5))
                {
                    await call.RequestStream.WriteAsync(new StartJobRequest { Key = Path.GetFileNameWithoutExtension(file) });
                    await call.RequestStream.WriteAsync(new StartJobRequest
                    {
                        JobData = new JobData
                        {
                            JobDescription = new JobDescription { IndicationType = indication },
                            Mesh = ReadAsciiStl(file),
                            MountDirection = new DirectionVector { X = mount[0], Y = mount[1], Z = mount[2] },
                            Material = new Material { Id = args[3] }
                        }
                    });
                }
                await call.RequestStream.CompleteAsync();
                while (await call.ResponseStream.MoveNext())
                {
                    Console.WriteLine($"Job id: {call.ResponseStream.Current.Key} -> {call.ResponseStream.Current.JobId}");
                    jobIds.Add(call.ResponseStream.Current.JobId);
                }
            }

            foreach (string jobId in jobIds)
            {
                using var call = client.GetJobStatuses(new JobStatusRequest { JobId = jobId });
                while (await call.ResponseStream.MoveNext())
                {
                    var status = call.ResponseStream.Current;
                    Console.WriteLine($"Status of {jobId}: {status.CurrentStatus} {status.Message}");
                }
            }

            await channel.ShutdownAsync();
            return 0;
        }

        static double[] Numbers(System.Collections.Generic.IEnumerable<string> words) => words.Select(w => double.Parse(w, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>
        /// Every "facet normal" line starts a facet of the next three "vertex" lines.
        /// </summary>
        static Mesh ReadAsciiStl(string file)
        {
            var mesh = new Mesh();
            foreach (string[] words in File.ReadLines(file).Select(l => l.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries)))
            {
                if (words.Length == 5 && words[0] == "facet")
                {
                    double[] n = Numbers(words.Skip(2));
                    int first = mesh.Vertices.Count;
                    mesh.Facets.Add(new Facet { Normal = new DirectionVector { X = n[0], Y = n[1], Z = n[2] }, V0Idx = first, V1Idx = first + 1, V2Idx = first + 2 });
                }
                else if (words.Length == 4 && words[0] == "vertex")
                {
                    double[] v = Numbers(words.Skip(1));
                    mesh.Vertices.Add(new Point3d { X = v[0], Y = v[1], Z = v[2] });
                }
            }
            return mesh;
        }
    }
}
