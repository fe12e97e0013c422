namespace Calnotor.ERP.Shared
{
    public enum CustomerSignatureTimeType
    {
        /// <summary>
        /// The level of customer signature demanded: none, optional or required.
        /// </summary>
        [Calnotor.BO.Core.Translation("Ohne")]
        None = 0,
        [Calnotor.BO.Core.Translation("Optional")]
        Optional = 1,
        [Calnotor.BO.Core.Translation("Benötigt")]
        Required = 2,

        // Spellings the app reads for the same levels
        forbidden = None,
        required = Required,
    }
}
