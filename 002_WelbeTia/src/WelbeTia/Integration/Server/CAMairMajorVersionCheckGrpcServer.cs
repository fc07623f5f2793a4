using System.Threading.Tasks;
using ThreeShape.CAMair.Api.Protocol;
using Grpc.Core;

namespace WelbeTia.Integration.Server
{
    public class CAMairMajorVersionCheckGrpcServer : CAMairMajorVersionCheck.CAMairMajorVersionCheckBase
    {
        public override Task<GetSupportedMajorVersionsResponse> GetSupportedMajorVersions(GetSupportedMajorVersionsRequest request, ServerCallContext context)
        {
            return Task.FromResult(new GetSupportedMajorVersionsResponse()
            {
                ServerSupportedMajorVersions = { 1 }
            });
        }
    }
}
