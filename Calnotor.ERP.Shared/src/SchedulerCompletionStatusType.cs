using Calnotor.Logging;
using Newtonsoft.Json;
using Calnotor.BO.Core;
using Calnotor.Common.Images;

namespace Calnotor.ERP.Shared 
{
  /// <summary>
  /// UIImageShowType makes each state show its UIImage. Canceled is displayed as "Ausgefallen"
  /// while its doc text reads "Abgebrochen", and Undone is 0.
  /// </summary>
  [UIImageShowType]
  public enum SchedulerCompletionStatusType 
  {
    /// <summary>
    /// Aktiv
    /// </summary>
    [UIImage(ImagesType.lighting_bolt), Translation("Unerledigt")]
    Undone,
    // The app's other spellings follow the member they name and keep the members in value
    // order; Enum.ToString then still returns the original name.
    Open = Undone,
    open = Undone,
    NotStarted = Undone,
    NotStated = Undone,
    not_started = Undone,
    Scheduled = Undone,
    /// <summary>
    /// Erledigt
    /// </summary>
    [UIImage(ImagesType.accept), Translation("Erledigt")]
    Done,
    done = Done,
    Completed = Done,
    completed = Done,
    Finished = Done,
    /// <summary>
    /// Abgebrochen
    /// </summary>
    [UIImage(ImagesType.cancel), Translation("Ausgefallen")]
    Canceled,
    Cancelled = Canceled,
    abort = Canceled,
    Booked,
    own
  }
}
