using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1
{
    /// <summary>
    /// NoValue is 0, so an unset indication reads as NoValue. Numbers are wire values and must not
    /// change.
    /// </summary>
    public enum IndicationType
    {
        [OriginalName("NoValue")]
        NoValue = 0,
        [OriginalName("Crown")]
        Crown = 1,
        [OriginalName("Inlay")]
        Inlay = 2,
        [OriginalName("Veneer")]
        Veneer = 3,
        [OriginalName("SurgicalGuide")]
        SurgicalGuide = 4,
        [OriginalName("ScrewRetainedCrown")]
        ScrewRetainedCrown = 5,
        [OriginalName("Splint")]
        Splint = 6,
        [OriginalName("ArchModel")]
        ArchModel = 7,
        [OriginalName("Bridge")]
        Bridge = 8,
        [OriginalName("CrownPontic")]
        CrownPontic = 9
    }
}
