/*
 * Protobuf enum labelling bridge facets; it uses the same names and numbers 0 to 5 as the anatomy
 * item labels and adds Pontic as 6.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1.BridgeTypes
{
    public enum BridgeFacetMark
    {
        [OriginalName("None")]
        None = 0,
        [OriginalName("OuterSurface")]
        OuterSurface = 1,
        [OriginalName("EnhancedCementGap")]
        EnhancedCementGap = 2,
        [OriginalName("CementGap")]
        CementGap = 3,
        [OriginalName("MarginLineArea")]
        MarginLineArea = 4,
        [OriginalName("EnhancedMarginLineArea")]
        EnhancedMarginLineArea = 5,
        [OriginalName("Pontic")]
        Pontic = 6
    }
}
