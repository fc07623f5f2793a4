using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1
{
    /// <summary>
    /// Only the zero value that Protobuf requires is defined.
    /// </summary>
    public enum ErrorCategory
    {
        [OriginalName("NotUsed")]
        NotUsed = 0
    }
}
