/*
 * Whether a task resource is the owner (0) or a delegate (1).
 */
using Calnotor.Logging;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared 
{
  /// <summary>
  /// Richtung
  /// </summary>
  public enum SchedulerTaskResourceKind 
  {
    Owner, Delegated
  }
}
