/*
 * Distinguishes a file, a folder and a custom folder, valued 0 to 2.
 */
using Calnotor.Logging;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Calnotor.ERP.Shared {
  public enum FileType
  {
    File,
    Folder,
    CustomFolder
  }
}
