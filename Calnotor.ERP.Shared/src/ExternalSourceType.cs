namespace Calnotor.ERP.Shared {
  /// <summary>
  /// MobileApp is the only source, so it always has the value 0.
  /// </summary>
  public enum ExternalSourceType
  {
    MobileApp,

    // The app's own name for itself as the source
    TELRIRIX = MobileApp
  }
}
