using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using Google.Protobuf;
using Grpc.Core;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Data.Sqlite;
using ThreeShape.CAMair.Api.Protocol;
using ThreeShape.CAMair.Api.Protocol.V1;
using WelbeTia.Integration.Server;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A running Netfabb component (printer "WelbeTia P1" of the sample welbetia.xml, crowns on
    /// "P1 Crown Resin") and a running Print Studio component, each with its own input folder.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// Printer type WT-P1, with Crown mapped to the P1 Crown Resin configuration; its input
        /// folder receives the job packages.
        /// </summary>
        public readonly RSComponent Netfabb;
        /// <summary>
        /// No printer type is set on this component, which Connect then announces as PrintStudio.
        /// </summary>
        public readonly RSComponent PrintStudio;

        /// <summary>
        /// The constructor waits until both ports accept connections, so no test runs against a
        /// server that is still starting.
        /// </summary>
        public ServerFixture()
        {
            TestEnvironment.Init();
            Netfabb = new RSComponent { Name = "WelbeTia P1", Port = TestEnvironment.FreePort(), PathApplication = TestEnvironment.NetfabbExe, PathInput = TestEnvironment.NewFolder("netfabb-in"), PrinterType = "WT-P1" };
            Netfabb.Indications["Crown"] = "P1 Crown Resin";
            PrintStudio = new RSComponent { Name = "RS Print Studio", Port = TestEnvironment.FreePort(), PathApplication = TestEnvironment.PrintStudioExe, PathInput = TestEnvironment.NewFolder("printstudio-in") };
            Netfabb.Start();
            PrintStudio.Start();
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.IsListening(Netfabb.Port) && TestEnvironment.IsListening(PrintStudio.Port)));
        }

        public void Dispose()
        {
            Netfabb.Dispose();
            PrintStudio.Dispose();
            TestEnvironment.KillStandIns();
        }
    }

    public class ServerTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture _Server;

        public ServerTests(ServerFixture server)
        {
            _Server = server;
        }

        /// <summary>
        /// Every helper call opens its own channel, without TLS, on loopback to the component's
        /// port.
        /// </summary>
        static Channel Connect(RSComponent component) => new Channel("127.0.0.1", component.Port, ChannelCredentials.Insecure);

        /// <summary>
        /// One triangle, moved by offset, so that every part's STL can be told apart.
        /// </summary>
        static JobData Crown(string materialId, float offset)
        {
            var mesh = new Mesh();
            // For offset 10 the vertices are (10,0,0), (11,0,0) and (10,1,0); the package check
            // reads back the normal (0,0,1) and this first vertex from each STL.
            mesh.Vertices.Add(new Point3d { X = offset, Y = 0, Z = 0 });
            mesh.Vertices.Add(new Point3d { X = offset + 1, Y = 0, Z = 0 });
            mesh.Vertices.Add(new Point3d { X = offset, Y = 1, Z = 0 });
            mesh.Facets.Add(new Facet { V0Idx = 0, V1Idx = 1, V2Idx = 2, Normal = new DirectionVector { Z = 1 } });
            // The material Id is the CAD-side id (CROWN-RESIN or MODEL-RESIN here), which the
            // server checks against the configuration mapped to the indication.
            return new JobData
            {
                JobDescription = new JobDescription { IndicationType = IndicationType.Crown },
                Mesh = mesh,
                MountDirection = new DirectionVector { Z = 1 },
                Material = new Material { Id = materialId }
            };
        }

        static Dictionary<string, string> StartJob(RSComponent component, string materialId, params string[] keys)
        {
            var channel = Connect(component);
            using var call = new CAMairIntegration.CAMairIntegrationClient(channel).StartJob();
            // Each item comes as the CAD side sends it: a message with its key, then one with its data.
            for (int i = 0; i < keys.Length; i++)
            {
                // Wait blocks until each write is sent, so the messages keep their order; item i
                // gets offset i * 10.
                call.RequestStream.WriteAsync(new StartJobRequest { Key = keys[i] }).Wait();
                call.RequestStream.WriteAsync(new StartJobRequest { JobData = Crown(materialId, i * 10) }).Wait();
            }
            // Answers are read only after the request stream is completed.
            call.RequestStream.CompleteAsync().Wait();
            var jobIds = new Dictionary<string, string>();
            while (call.ResponseStream.MoveNext().Result)
                jobIds.Add(call.ResponseStream.Current.Key, call.ResponseStream.Current.JobId);
            return jobIds;
        }

        static JobStatusResponse Status(RSComponent component, string jobId)
        {
            var channel = Connect(component);
            using var call = new CAMairIntegration.CAMairIntegrationClient(channel).GetJobStatuses(new JobStatusRequest { JobId = jobId });
            // Only the first status message is read; the test fails if the stream ends without
            // one.
            Assert.True(call.ResponseStream.MoveNext().Result);
            return call.ResponseStream.Current;
        }

        /// <summary>
        /// Runs a unary call on a new channel and returns its response task; callers block on
        /// Result.
        /// </summary>
        static Task<T> Call<T>(RSComponent component, Func<Channel, AsyncUnaryCall<T>> call) => call(Connect(component)).ResponseAsync;

        [Fact]
        public void VersionCheck_AnswersMajorVersion1()
        {
            var response = Call(_Server.PrintStudio, c => new CAMairMajorVersionCheck.CAMairMajorVersionCheckClient(c).GetSupportedMajorVersionsAsync(new GetSupportedMajorVersionsRequest())).Result;

            Assert.Equal(new[] { 1 }, response.ServerSupportedMajorVersions);
        }

        [Fact]
        public void Connect_NamesTheComponentAndItsPrinterType()
        {
            var netfabb = Call(_Server.Netfabb, c => new CAMairIntegration.CAMairIntegrationClient(c).ConnectAsync(new ConnectRequest())).Result;
            var printStudio = Call(_Server.PrintStudio, c => new CAMairIntegration.CAMairIntegrationClient(c).ConnectAsync(new ConnectRequest())).Result;

            Assert.Equal(2, netfabb.ServerProtocolVersion);
            Assert.Equal("WelbeTia P1", netfabb.PicCustomName);
            // The machine model id is the component's PrinterType.
            Assert.Equal(new MachineIdentifier { MachineModelId = "WT-P1", ManufacturerId = "WelbeTia" }, netfabb.MachineIds.Single());
            // A Print Studio component without a printer type is announced as "PrintStudio".
            Assert.Equal("PrintStudio", printStudio.MachineIds.Single().MachineModelId);
        }

        [Fact]
        public void GetNeededData_AsksForMeshMountDirectionAndMaterial()
        {
            var response = Call(_Server.Netfabb, c => new CAMairIntegration.CAMairIntegrationClient(c).GetNeededDataAsync(new GetNeededDataRequest())).Result;

            // The whole message is compared, so exactly these three flags must be set.
            Assert.Equal(new GetNeededDataResponse { Mesh = true, MountDirection = true, Material = true }, response);
        }

        [Fact]
        public void StartJob_Netfabb_WritesThePackageAndStartsNetfabbWithTheIntegrationWorkspace()
        {
            // Earlier processes are ended so that the netfabb count below sees only the one this
            // job starts.
            TestEnvironment.KillStandIns();
            string input = _Server.Netfabb.PathInput;
            // An older package and an unrelated file; afterwards only the new package may remain,
            // so both must be gone.
            File.WriteAllText(Path.Combine(input, "older.rshapestl"), "");
            File.WriteAllText(Path.Combine(input, "notes.txt"), "");
            using (var db = new SqliteConnection("Data Source=" + TestEnvironment.ConfigDatabase))
            {
                db.Open();
                var command = db.CreateCommand();
                // The machine pool is reset to one row, own with start flag 1, so the rows read
                // afterwards show only what the job changed.
                command.CommandText = "DELETE FROM MACHINE_POOL_MACHINE; INSERT INTO MACHINE_POOL_MACHINE (MP_ID, MP_START_WITH) VALUES ('own', 1)";
                command.ExecuteNonQuery();
            }

            var jobIds = StartJob(_Server.Netfabb, "CROWN-RESIN", "upper", "Kröne");

            // The dictionary fixes no order, so the keys are compared sorted.
            Assert.Equal(new[] { "Kröne", "upper" }, jobIds.Keys.OrderBy(k => k));
            string package = Directory.GetFiles(input).Single();
            Assert.EndsWith(".rshapestl", package);
            using (var zip = new ZipFile(package) { Password = "ZIP_PASSWORD_PLACEHOLDER" })
            {
                // rshapejob.xml declares a default namespace, so elements are found by local name.
                var job = XDocument.Load(zip.GetInputStream(zip.GetEntry("rshapejob.xml"))).Descendants().ToList();
                string Text(string name) => job.First(e => e.Name.LocalName == name).Value;
                Assert.Equal("WelbeTia P1", Text("machine"));
                Assert.Equal("P1 Crown Resin", Text("material"));
                var parts = job.Where(e => e.Name.LocalName == "part").ToList();
                // Parts keep the order in which the items were sent, each named by its key, one of
                // them with a non-ASCII character.
                Assert.Equal(new[] { "upper", "Kröne" }, parts.Select(p => (string)p.Attribute("name")));
                for (int i = 0; i < parts.Count; i++)
                {
                    string file = parts[i].Elements().Single(e => e.Name.LocalName == "file").Value;
                    Assert.Equal("Crown", (string)parts[i].Attribute("type"));
                    // Each part's STL entry is named after its job id.
                    Assert.Equal(jobIds[(string)parts[i].Attribute("name")] + ".stl", file);
                    var stl = new BinaryReader(zip.GetInputStream(zip.GetEntry(file)));
                    // Binary STL: an 80-byte header and a 32-bit facet count, then per facet the
                    // normal and three vertices as floats; the six floats read are the normal and
                    // the first vertex.
                    stl.ReadBytes(80);
                    Assert.Equal(1, stl.ReadInt32());
                    Assert.Equal(new float[] { 0, 0, 1, i * 10, 0, 0 }, Enumerable.Range(0, 6).Select(_ => stl.ReadSingle()));
                }
            }
            // The pool must now hold the listed fixed id with start flag 0 beside own, which keeps
            // flag 1.
            Assert.Equal(new[] { "86cd8fdb-2477-4fef-878f-480b8ea4d8c9|0", "own|1" }, Workspaces());
            Assert.Single(System.Diagnostics.Process.GetProcessesByName("netfabb"));

            // Without Netfabb's configuration database (at the path the program builds) the next
            // package still replaces this one.
            TestEnvironment.KillStandIns();
            string database = Environment.GetEnvironmentVariable("AppData") + "\\Netfabb\\ConfigDatabase\\netfabbConfigDatabase.db";
            // Moved back in finally so the shared database is in place for later tests even if the
            // job fails.
            File.Move(database, database + ".away");
            try
            {
                StartJob(_Server.Netfabb, "CROWN-RESIN", "crown");
                Assert.NotEqual(package, Directory.GetFiles(input).Single());
            }
            finally
            {
                File.Move(database + ".away", database);
            }
        }

        static IEnumerable<string> Workspaces()
        {
            using var db = new SqliteConnection("Data Source=" + TestEnvironment.ConfigDatabase);
            db.Open();
            var command = db.CreateCommand();
            // Each row reads as id|start flag, sorted by id so the comparison does not depend on
            // the order rows were inserted in.
            command.CommandText = "SELECT MP_ID || '|' || MP_START_WITH FROM MACHINE_POOL_MACHINE ORDER BY MP_ID";
            using var reader = command.ExecuteReader();
            var rows = new List<string>();
            while (reader.Read())
                rows.Add(reader.GetString(0));
            return rows;
        }

        /// <summary>
        /// A CAD material that does not match the configured resin's base material, and a
        /// configuration name Netfabb does not know; each expects its own failure message.
        /// </summary>
        [Theory]
        [InlineData("MODEL-RESIN", "P1 Crown Resin", "Component material configuration 'P1 Crown Resin' does not match required base material")]
        [InlineData("CROWN-RESIN", "P9 Unknown Resin", "Component material configuration 'P9 Unknown Resin' does not exist in Netfabb")]
        public void StartJob_Netfabb_FailsOnAMaterialThatTheConfigurationDoesNotHold(string materialId, string configuration, string reason)
        {
            // Emptied first so the last assertion shows that the failed job wrote no package.
            foreach (string file in Directory.GetFiles(_Server.Netfabb.PathInput))
                File.Delete(file);
            // The shared Crown mapping is changed for this run only and restored in finally.
            _Server.Netfabb.Indications["Crown"] = configuration;
            try
            {
                var jobId = StartJob(_Server.Netfabb, materialId, "crown").Single().Value;

                var status = Status(_Server.Netfabb, jobId);
                Assert.Equal(JobStatus.JobFailed, status.CurrentStatus);
                Assert.Equal(reason, status.Message);
                Assert.Empty(Directory.GetFiles(_Server.Netfabb.PathInput));
            }
            finally
            {
                _Server.Netfabb.Indications["Crown"] = "P1 Crown Resin";
            }
        }

        [Fact]
        public void StartJob_PrintStudio_AddsThePackageToTheWorklistAndStartsPrintStudio()
        {
            TestEnvironment.KillStandIns();
            string older = Path.Combine(_Server.PrintStudio.PathInput, "older.rshapestl");
            // Unlike the Netfabb component, this one keeps the older package, so the folder ends
            // with two.
            File.WriteAllText(older, "");

            var jobId = StartJob(_Server.PrintStudio, "", "model").Single().Value;

            Assert.True(File.Exists(older));
            Assert.Equal(2, Directory.GetFiles(_Server.PrintStudio.PathInput, "*.rshapestl").Length);
            Assert.Single(System.Diagnostics.Process.GetProcessesByName("RSPrintStudio"));
            // A job handed over successfully still reports NotImplemented.
            Assert.Equal(JobStatus.NotImplemented, Status(_Server.PrintStudio, jobId).CurrentStatus);

            // A package that cannot be written to the worklist fails the job.
            string input = _Server.PrintStudio.PathInput;
            // A subfolder that does not exist makes writing the package fail; the path is restored
            // in finally for the shared fixture.
            _Server.PrintStudio.PathInput = Path.Combine(input, "removed");
            try
            {
                Assert.Equal(JobStatus.JobFailed, Status(_Server.PrintStudio, StartJob(_Server.PrintStudio, "", "model").Single().Value).CurrentStatus);
            }
            finally
            {
                _Server.PrintStudio.PathInput = input;
            }
        }

        [Fact]
        public void GetJobStatuses_AnswersNotImplementedForAnUnknownJob()
        {
            var status = Status(_Server.PrintStudio, "no-such-job");

            Assert.Equal(JobStatus.NotImplemented, status.CurrentStatus);
            Assert.Equal("", status.JobStatusErrorData.ErrorId);
            Assert.NotNull(status.TimeStamp);
        }

        [Fact]
        public void Discovery_AnswersARequestWithPortAndHostAndWarnsOfAnInvalidDatagram()
        {
            using var console = new FormConsole();
            // A fresh window with the log bound to it, so the warning can be read from its
            // textBox_Log.
            LoggerExtensions.BindConsoleDialog(console);
            // Port 0 lets the system pick a free local port; the 2000 ms receive timeout turns a
            // missing reply into a SocketException.
            using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            udp.Client.ReceiveTimeout = 2000;
            var server = new IPEndPoint(IPAddress.Loopback, (int)NetworkDiscoveryPort.Value);
            var from = new IPEndPoint(IPAddress.Any, 0);

            // A request with no fields serializes to no bytes, so this sends an empty datagram to
            // the discovery port.
            udp.Send(new ComponentDiscoveryRequest().ToByteArray(), 0, server);
            var response = ComponentDiscoveryResponse.Parser.ParseFrom(udp.Receive(ref from));
            // A single 0xFF byte is no valid request: no reply is expected, only a warning in the
            // log.
            udp.Send(new byte[] { 0xFF }, 1, server);

            // The reply is accepted from either component.
            Assert.Contains(response.Port, new[] { _Server.Netfabb.Port, _Server.PrintStudio.Port });
            Assert.Equal(Dns.GetHostName(), response.Host);
            Assert.Throws<SocketException>(() => udp.Receive(ref from));
            Assert.True(TestEnvironment.WaitFor(() => console.Find<System.Windows.Forms.TextBox>("textBox_Log").Text.Contains("Warning: Invalid UDP packet")));
        }
    }
}
