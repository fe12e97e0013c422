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
  /// Low is 0, so an unset importance reads as Low, not Normal.
  /// </summary>
  public enum SchedulerTaskImportanceType 
  {
    Low, Normal, High
  }
}
