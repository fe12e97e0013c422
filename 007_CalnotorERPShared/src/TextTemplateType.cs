using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
  public enum TextTemplateType
  {
    /// <summary>
    /// General is 0. CarriedOutWork and RoomLabel take over the obsolete template group values.
    /// </summary>
    [Translation("Allgemein")]
    General,
    [Translation("Mahnungstext")]
    PaymentReminder,
    [Translation("Arbeitstexte")]
    CarriedOutWork,
    [Translation("Räume")]
    RoomLabel,
  }
}
