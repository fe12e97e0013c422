using Calnotor.ERP.Shared;

namespace DorveRio.BaseObjects.Base
{
    /// <summary>
    /// Can be saved with an external source type
    /// </summary>
    public interface ITableWithSourceType : ITableWithCreatorId
    {
        /// <summary>
        /// Null means no external source was recorded for this record.
        /// </summary>
        ExternalSourceType? external_source { get; set; }
    }
}
