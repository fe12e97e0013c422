/*
 * Reads the version number of the assembly containing this class through reflection.
 */
namespace Calnotor.Common
{
    using System;
    using System.Reflection;

    public static class AssemblyVersionInfo
    {
        public static Version GetAssemblyVersion()
        {
            return typeof(AssemblyVersionInfo).GetTypeInfo().Assembly.GetName().Version;
        }
    }
}
