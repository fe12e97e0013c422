using System;

using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared 
{
  public enum SchedulerAppointmentType
  {
    /// <summary>
    /// Normal (0) is a single appointment. Pattern holds the recurrence, and Occurrence entries are
    /// derived from it. Changed and deleted entries are copies that keep a reference to their
    /// occurrence, so that the pattern can be expanded again without losing edits.
    /// </summary>
    Normal,
    /// <summary>
    /// Hauptobjekt für wiederkehrende Termine
    /// </summary>
    Pattern,
    //Occurrence für Termine und Aufgaben
    /// <summary>
    /// Einzelner wiederkehrender Termin entstanden aus SchedulerAppointment mit IsRecurring = 1
    /// </summary>
    Occurrence,
    /// <summary>
    /// Abgeänderter Kopie des Occurrences im Array iR, mit Referenz
    /// </summary>
    ChangedOccurrence,
    /// <summary>
    /// Gelöschter Kopie des Occurrences im Array iR, mit Referenz
    /// </summary>
    DeletedOccurrence,

    OneTimeEvent = Normal
  }
}
