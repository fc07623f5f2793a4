/*
 * Protobuf enum labelling surgical guide facets; here InnerSurface is 3, not 2 as in the splint
 * labels, because SleeveCylinder takes 2.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1.SurgicalGuideTypes
{
    public enum SurgicalGuideFacetMark
    {
        [OriginalName("None")]
        None = 0,
        [OriginalName("OuterSurface")]
        OuterSurface = 1,
        [OriginalName("SleeveCylinder")]
        SleeveCylinder = 2,
        [OriginalName("InnerSurface")]
        InnerSurface = 3,
        [OriginalName("Sleeve")]
        Sleeve = 4
    }
}
