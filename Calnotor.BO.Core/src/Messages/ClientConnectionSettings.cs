/*
 * Connection options for the message client: host and port taken from a URI, nullable transport
 * settings where null means not set, and a proxy choice.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Calnotor.BO.Core.Messages
{
    public class ClientConnectionSettings
    {
        /// <summary>
        /// Only host and port are kept; the scheme and path of uri are dropped.
        /// </summary>
        public ClientConnectionSettings(Uri uri)
        {
            Host = uri.Host;
            Port = uri.Port;
        }

        public string Host { get; set; }

        public int Port { get; set; }

        public Uri ServerUri
        {
            // Always rebuilt with the http scheme and no path, so an https input on port 8443
            // becomes http on port 8443.
            get
            {
                return new UriBuilder
                (
                    "http",
                    Host,
                    Port
                ).Uri;
            }
        }

        public int? Timeout { get; set; }

        public int? ReadWriteTimeout { get; set; }

        public bool? SendChunked { get; set; }

        public bool? KeepAlive { get; set; }

        public ProxyType? UseProxy { get; set; }

        /// <summary>
        /// Wird benäutigt falls UseProxy = Custom gilt.
        /// </summary>
        public Uri ProxyUri { get; set; }

        public ClientConnectionSettings Clone()
        {
            // Shallow copy; the clone shares the same ProxyUri instance.
            return (ClientConnectionSettings)MemberwiseClone();
        }
    }

    public class ProxySettings
    {
        public ProxyType ProxyType { get; set; }
    }
}
