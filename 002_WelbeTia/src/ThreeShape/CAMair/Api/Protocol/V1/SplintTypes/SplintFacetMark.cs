/*
 * Protobuf enum labelling splint facets as None, OuterSurface or InnerSurface, numbered 0 to 2.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1.SplintTypes
{
    public enum SplintFacetMark
    {
        [OriginalName("None")]
        None = 0,
        [OriginalName("OuterSurface")]
        OuterSurface = 1,
        [OriginalName("InnerSurface")]
        InnerSurface = 2
    }
}
