/*
 * An obsolete pair of template groups, CarriedOutWork as 0 and RoomLabel as 1.
 */
using System;

using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
  [Obsolete()]
  public enum RichTextTemplateGroupBuiltinType
  {
    CarriedOutWork, RoomLabel
  }
}
