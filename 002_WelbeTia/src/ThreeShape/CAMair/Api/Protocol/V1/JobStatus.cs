using Google.Protobuf.Reflection;

namespace ThreeShape.CAMair.Api.Protocol.V1
{
    /// <summary>
    /// Numbers identify states on the wire. JobInQueue is 6, so numeric order does not follow job
    /// progress.
    /// </summary>
    public enum JobStatus
    {
        [OriginalName("NotImplemented")]
        NotImplemented = 0,
        [OriginalName("JobReceivedSuccessfully")]
        JobReceivedSuccessfully = 1,
        [OriginalName("JobInProgress")]
        JobInProgress = 2,
        [OriginalName("JobFinishedSuccessfully")]
        JobFinishedSuccessfully = 3,
        [OriginalName("JobFailed")]
        JobFailed = 4,
        [OriginalName("JobCancelled")]
        JobCancelled = 5,
        [OriginalName("JobInQueue")]
        JobInQueue = 6
    }
}
