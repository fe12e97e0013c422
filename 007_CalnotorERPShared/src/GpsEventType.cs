namespace Calnotor.ERP.Shared {
  /// <summary>
  /// None is the 0 default, and each start and end pair brackets its recorded events.
  /// </summary>
  public enum GpsEventType
  {
    None,
    GPSBackgroundStart,
    GPSBackground,
    GPSBackgroundEnd,
    TimeTrackingStart,
    TimeTrackingEnd,
    TimeTrackingRecord,
    TimeFlowSignature,
    DeleteTimeFlowSignature
  }
}
