/*
 * Converts the device setup settings (server addresses, Wi-Fi name, API key, auth token and its
 * validity) to XML and back. Serialize writes the public properties with XmlSerializer into a
 * string, and Deserialize reads such a string into a new instance.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared
{
    public class UserDeviceSetupQrCodePayload
    {
        public string RequiredApiVersion { get; set; }
        public string Server { get; set; }
        public string WifiServer { get; set; }
        public string WifiName { get; set; }
        public string ApiKey { get; set; }
        public string AuthToken { get; set; }
        public DateTime? AuthValidity { get; set; }

        public static string Serialize(UserDeviceSetupQrCodePayload payload)
        {
            var sb = new StringBuilder();
            // No XML declaration is written, and with IndentChars empty each element goes on its
            // own line without leading spaces.
            var settings = new XmlWriterSettings
                {
                    Encoding = Encoding.UTF8,
                    Indent = true,
                    IndentChars = String.Empty,
                    OmitXmlDeclaration = true
                };

            using (StringWriter sr = new StringWriter(sb))
            using (XmlWriter writer = XmlWriter.Create(sr, settings))
            {
                // Replace default namespaces with empty xmlns
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces(
                    new[] { new XmlQualifiedName("", "") });

                // Serialize
                var serializer = new XmlSerializer(typeof(UserDeviceSetupQrCodePayload));
                serializer.Serialize(writer, payload, ns);
            }
            // ToString runs only after the using blocks have disposed the XmlWriter, which flushes
            // it. Reading sb earlier could miss buffered output.
            return sb.ToString();
        }

        public static UserDeviceSetupQrCodePayload Deserialize(string xml)
        {
            var serializer = new XmlSerializer(typeof(UserDeviceSetupQrCodePayload));
            // DTDs are prohibited, so input containing a DOCTYPE throws an XmlException instead of
            // being processed.
            using (StringReader reader = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
            {
                return (UserDeviceSetupQrCodePayload)serializer.Deserialize(xmlReader);
            }
        }
    }
}
