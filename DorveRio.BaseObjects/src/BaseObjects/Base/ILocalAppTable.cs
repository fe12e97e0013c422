using Calnotor.TableObjects;

namespace DorveRio.BaseObjects.Base
{
    /// <summary>
    /// A table kept on the device only.
    /// </summary>
    public interface ILocalAppTable : ITableObject
    {
    }
}
