/*
 * Shared constants: event log and source names, and a 128 MiB (134,217,728-byte) message size cap.
 */
namespace WelbeTia.Integration.Server
{
    public static class ServiceConstants
    {
        public const string ServiceLogName = "WelbeTiaGRPCWorkerLog";
        public const string ServiceLogSourceName = "WelbeTiaGRPCWorkerSource";

        public const int MaxMessageLength = 128 * 1024 * 1024;
    }
}
