/*
 * A flags set of export targets: None is 0, Mobile is 1, and Default equals None.
 */
using System;

using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared {
  [Flags]
  public enum FileExportType
  {
    [Translation("")]
    None,
    [Translation("Mobiles Endgerät")]
    Mobile,

    Default = None
  }
}
