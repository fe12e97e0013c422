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

    // Spellings the app reads for work texts and room names
    Text = CarriedOutWork,
    c_incident_workdone = CarriedOutWork,
    Room = RoomLabel,
    c_incident_line = RoomLabel,
  }
}
