namespace Calnotor.ERP.Shared {
  /// <summary>
  /// None is the 0 default, and each start and end pair brackets its recorded events.
  /// </summary>
  public enum GpsEventType
  {
    None,
    GPSBackgroundStart,
    // The app's other spellings follow the member they name and keep the members in value
    // order; Enum.ToString then still returns the original name.
    GpsStartUp = GPSBackgroundStart,
    BGStart = GPSBackgroundStart,
    Started = GPSBackgroundStart,
    GPSBackground,
    UpdateGps = GPSBackground,
    BG = GPSBackground,
    Update = GPSBackground,
    GPSBackgroundEnd,
    GpsBackgroundServiceDestroy = GPSBackgroundEnd,
    BGEnd = GPSBackgroundEnd,
    TimeTrackingStart,
    Time_collection_start = TimeTrackingStart,
    TimeTrackingEnd,
    Time_collection_end = TimeTrackingEnd,
    TimeTrackingRecord,
    Time_collection_save_entry = TimeTrackingRecord,
    TimeFlowSignature,
    Customer_signature = TimeFlowSignature,
    DeleteTimeFlowSignature,
    Delete_signature = DeleteTimeFlowSignature,
    Arrival,
    Departure,
    LoginFail,
    LoginSuccess,
    Logout
  }
}
