namespace DorveRio.BaseObjects.Base
{
    /// <summary>
    /// A table shared with the server, whose rows carry the server id.
    /// </summary>
    public interface IPublicTable : ITableWithID
    {
    }
}
