using Calnotor.Cloud.Cal;
using Calnotor.Cloud.Utils;
using Calnotor.BO.DbAccess;
using Calnotor.BO.DbAccess.Query;
using Calnotor.BO.Utils;
using Calnotor.BO.DbAccess.Interfaces;
using Calnotor.Common.QueryFilter;
using Calnotor.Log;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared 
{
  /// <summary>
  /// Richtung
  /// </summary>
  public enum SchedulerTaskResourceKind 
  {
    /// <summary>
    /// Owner (0) is the task's own resource, and Delegated is one the task was handed to.
    /// </summary>
    Owner, Delegated
  }
}
