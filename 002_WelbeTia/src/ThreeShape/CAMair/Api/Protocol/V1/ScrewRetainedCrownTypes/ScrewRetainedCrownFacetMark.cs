/*
 * Protobuf enum labelling screw-retained crown facets: None at zero, then Base, TopCap, ScrewHole
 * and ExitProfile numbered 1 to 4.
 */
using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1.ScrewRetainedCrownTypes
{
    public enum ScrewRetainedCrownFacetMark
    {
        [OriginalName("None")]
        None = 0,
        [OriginalName("Base")]
        Base = 1,
        [OriginalName("TopCap")]
        TopCap = 2,
        [OriginalName("ScrewHole")]
        ScrewHole = 3,
        [OriginalName("ExitProfile")]
        ExitProfile = 4
    }
}
