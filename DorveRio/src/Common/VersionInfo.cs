using System;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    /// <summary>
    /// Class holding details about the mobile app versioning.
    /// </summary>
    public static class VersionInfo
    {
        /// <summary>
        /// Current mobile version as number.
        /// </summary>
        public static readonly Version MobileVersion = new Version("1.5.2.610");
        /// <summary>
        /// Release date of this version.
        /// </summary>
        public static readonly DateTime VersionDate = new DateTime(2020, 12, 4);

        public static string DisplayVersion
        {
            get
            {
                return MobileVersion.ToString(3) + " (" + MobileVersion.Revision.ToString() + ")";
            }
        }

        /// <summary>
        /// Computed once at type start, so the translation language at that moment is kept for
        /// good.
        /// </summary>
        public static readonly string ShowableMobileVersion =
            $" {TranslationManager.GetTranslation(TranslationType.Version)} { DisplayVersion }";
    }
}
