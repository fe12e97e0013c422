namespace Calnotor.ERP.Shared
{
    /// <summary>
    /// Repräsentiert das Vorhandensein eines Artikels
    /// </summary>
    public enum ArticlePresenceType
    {
        /// <summary>
        /// Single-letter codes; their meaning is not given here.
        /// </summary>
        N = 0,
        Y = 1,
        F = 2,
        Article = 3,
    }
}
