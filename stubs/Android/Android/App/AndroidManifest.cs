// Stand-in for the package manager's view of the app's AndroidManifest.xml (Mono.Android reads it
// from the installed package; here the app project's build copies it beside the program) and of
// its xml resources (Resources/xml/*.xml, copied likewise).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.App
{
    internal static class AndroidManifest
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        static readonly Lazy<XDocument> s_Manifest = new Lazy<XDocument>(() =>
        {
            var path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            return File.Exists(path) ? XDocument.Load(path) : null;
        });

        /// <summary>
        /// The manifest's package attribute; without a manifest the program's name in lower case.
        /// </summary>
        public static string PackageName =>
            (string)s_Manifest.Value?.Root?.Attribute("package")
            ?? (Assembly.GetEntryAssembly()?.GetName().Name ?? "app").ToLowerInvariant();

        /// <summary>
        /// The provider element declared with the given authority and class name, or null.
        /// </summary>
        public static XElement FindProvider(string authority, string providerClass)
        {
            return s_Manifest.Value?.Descendants("provider").FirstOrDefault(p =>
                (string)p.Attribute(AndroidNs + "name") == providerClass
                && ((string)p.Attribute(AndroidNs + "authorities") ?? "").Split(';').Contains(authority));
        }

        /// <summary>
        /// Loads an xml resource named as "@xml/name".
        /// </summary>
        public static XDocument LoadXmlResource(string reference)
        {
            const string prefix = "@xml/";
            if (reference == null || !reference.StartsWith(prefix, StringComparison.Ordinal))
                return null;

            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "xml", reference.Substring(prefix.Length) + ".xml");
            return File.Exists(path) ? XDocument.Load(path) : null;
        }
    }
}
