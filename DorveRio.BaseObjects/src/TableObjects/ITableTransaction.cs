using System;

namespace Calnotor.TableObjects
{
    /// <summary>
    /// Write transaction of a table repository; disposing it without Commit discards the changes.
    /// </summary>
    public interface ITableTransaction : IDisposable
    {
        void Commit();

        void Rollback();
    }
}
