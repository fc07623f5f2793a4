/*
 * Protobuf enum whose Current member is 2; zero is DoNotUseThisField.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1
{
    public enum MinorVersion
    {
        [OriginalName("do_not_use_this_field")]
        DoNotUseThisField = 0,
        [OriginalName("Current")]
        Current = 2
    }
}
