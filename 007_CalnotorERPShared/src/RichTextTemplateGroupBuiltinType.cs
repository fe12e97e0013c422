using System;

using Calnotor.Cloud.Cal;
using Calnotor.Cloud.Utils;
using Calnotor.BO.DbAccess;
using Calnotor.BO.DbAccess.Query;
using Calnotor.BO.Utils;
using Calnotor.BO.DbAccess.Interfaces;
using Calnotor.Common.QueryFilter;
using Calnotor.Log;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
  /// <summary>
  /// Marked Obsolete; it uses the same names as TextTemplateType.CarriedOutWork and RoomLabel, so a
  /// new use should go through that enum.
  /// </summary>
  [Obsolete()]
  public enum RichTextTemplateGroupBuiltinType
  {
    CarriedOutWork, RoomLabel
  }
}
