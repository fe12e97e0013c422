/*
 * Creation-tracked table objects that also reference the creator's address record.
 */
using Calnotor.TableObjects;

namespace DorveRio.BaseObjects.Base
{
    public interface ITableWithCreatorId : ITableWithNew
    { 
        Do.address creator_address_id { get; set; }
    }
}
