/*
 * Protobuf enum holding one constant, 6643, beside a zero member named DoNotUseThisValue.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol
{
    public enum NetworkDiscoveryPort
    {
        [OriginalName("do_not_use_this_value")]
        DoNotUseThisValue = 0,
        [OriginalName("Value")]
        Value = 6643
    }
}
