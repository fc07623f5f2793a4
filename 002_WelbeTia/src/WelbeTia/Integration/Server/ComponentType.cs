/*
 * Plain enum of component kinds: Unknown as zero and two named kinds.
 */
namespace WelbeTia.Integration.Server
{
    public enum ComponentType
    {
        Unknown = 0,
        Netfabb = 1,
        PrintStudio = 2
    }
}
