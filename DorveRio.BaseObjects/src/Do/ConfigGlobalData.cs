/*
 * Static shared state: the last logged-in user and the folder that attachment paths are built
 * from.
 */
namespace DorveRio.Do
{
    public static class ConfigGlobalData
    {
        public static user LastLoggedUser { get; set; }
        public static string MobilDocPath { get; set; }
    }
}
