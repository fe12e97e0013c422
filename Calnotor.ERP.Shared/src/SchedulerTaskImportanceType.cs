/*
 * Task importance Low, Normal and High as 0 to 2, each with a lowercase alias.
 */
using Calnotor.Logging;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared 
{
  public enum SchedulerTaskImportanceType 
  {
    Low, Normal, High,
    low = Low, normal = Normal, high = High
  }
}
