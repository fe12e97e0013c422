/*
 * Base contract for a table object identified by a 64-bit integer id.
 */
using System;
using Calnotor.TableObjects;

namespace DorveRio.BaseObjects.Base
{
    public interface ITableWithID : ITableObject
    {
        Int64 id { get; set; }
    }
}
