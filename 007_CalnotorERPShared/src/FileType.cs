using Calnotor.Cloud.Cal;
using Calnotor.Cloud.Utils;
using Calnotor.BO.DbAccess;
using Calnotor.BO.DbAccess.Query;
using Calnotor.BO.Utils;
using Calnotor.BO.DbAccess.Interfaces;
using Calnotor.Common.QueryFilter;
using Calnotor.Log;
using System.Xml.Serialization;
using Calnotor.BO.Mime;
using Calnotor.Cloud.IO;
using Newtonsoft.Json;

namespace Calnotor.ERP.Shared {
  /// <summary>
  /// CustomFolder is kept apart from Folder; the order fixes File=0, Folder=1, CustomFolder=2.
  /// </summary>
  public enum FileType
  {
    File,
    Folder,
    CustomFolder
  }
}
