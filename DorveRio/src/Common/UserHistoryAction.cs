/*
 * Action kinds for user history entries, with fixed values 0 to 5.
 */
namespace DorveRio.Common
{
    public enum UserHistoryAction
    {
        Create = 0,
        Delete = 1,
        Edit = 2,
        Book = 3,
        Show = 4,
        Job = 5,
    }
}
