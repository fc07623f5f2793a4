/*
 * Protobuf enum giving major version 1 as Value; zero is DoNotUse.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1
{
    public enum MajorVersionV1
    {
        [OriginalName("do_not_use")]
        DoNotUse = 0,
        [OriginalName("Value")]
        Value = 1
    }
}
