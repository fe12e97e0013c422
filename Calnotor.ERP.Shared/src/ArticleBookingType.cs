namespace Calnotor.ERP.Shared
{
    public enum ArticleBookingType
    {
        /// <summary>
        /// None (0) is the default value of an unset field and is not a real booking.
        /// </summary>
        None = 0,
        [BO.Core.Translation("Lagerentnahme")]
        StockPickSlip = 1,
        [BO.Core.Translation("Materialrücklauf")]
        IncidentReturn = 2,
        [BO.Core.Translation("Lieferantenrücklauf")]
        SupplierReturn = 3,

        // The app's name for the stock pick slip
        Stock = StockPickSlip,
    }
}
