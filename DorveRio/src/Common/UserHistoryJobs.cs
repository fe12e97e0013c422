/*
 * Job kinds Sync, Register, Import and Export, fixed at values 0 to 3.
 */
namespace DorveRio.Common
{
    public enum UserHistoryJobs
    {
        Sync = 0,
        Register = 1,
        Import = 2,
        Export = 3,
    }
}
