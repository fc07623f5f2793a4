/*
 * Implements the major-version check service: every call, whatever the request, answers with the
 * single value MajorVersionV1.Value.
 */
using System.Threading.Tasks;
using ThreeShape.CAMair.Api.Protocol;
using ThreeShape.CAMair.Api.Protocol.V1;
using Grpc.Core;

namespace WelbeTia.Integration.Server
{
    public class CAMairMajorVersionCheckGrpcServer : CAMairMajorVersionCheck.CAMairMajorVersionCheckBase
    {
        public override Task<GetSupportedMajorVersionsResponse> GetSupportedMajorVersions(GetSupportedMajorVersionsRequest request, ServerCallContext context)
        {
            return Task.FromResult(new GetSupportedMajorVersionsResponse()
            {
                ServerSupportedMajorVersions = { (int)MajorVersionV1.Value }
            });
        }
    }
}
