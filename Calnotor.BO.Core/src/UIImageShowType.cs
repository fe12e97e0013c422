namespace Calnotor.BO.Core
{
    /// <summary>
    /// Values are implicit: ShowInValueCell is 0 and so the default.
    /// </summary>
    public enum UIImageShowType
    {
        /// <summary>
        /// wird in der ValueCell angezeigt für property oder Wert
        /// </summary>
        ShowInValueCell,

        /// <summary>
        /// dieses Image wird anstelle des Zustandbildes angezeigt
        /// </summary>
        ShowInStateImageCell,

        /// <summary>
        /// das Image wird von einer Methode bestimmt
        /// </summary>
        Method
    }
}
