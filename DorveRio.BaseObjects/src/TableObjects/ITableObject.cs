namespace Calnotor.TableObjects
{
    /// <summary>
    /// Marks a record type that a table repository stores.
    /// </summary>
    public interface ITableObject
    {
    }
}
