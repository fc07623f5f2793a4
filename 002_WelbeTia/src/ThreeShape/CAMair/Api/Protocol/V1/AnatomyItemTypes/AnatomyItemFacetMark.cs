/*
 * Protobuf enum of anatomy item facet labels: None at zero, then five surface and area kinds
 * numbered 1 to 5, each carrying its proto name through OriginalName.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1.AnatomyItemTypes
{
    public enum AnatomyItemFacetMark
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
        EnhancedMarginLineArea = 5
    }
}
