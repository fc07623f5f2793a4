/*
 * Protobuf enum for arch model facet labels; only None exists.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1.ArchModelTypes
{
    public enum ArchModelFacetMark
    {
        [OriginalName("None")]
        None = 0
    }
}
