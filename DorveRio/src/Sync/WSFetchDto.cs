/*
 * Fetch message that names the table to request. When the response arrives, it writes each
 * received object into the local database through ClientFromServerDtoMapper, inside one write
 * transaction.
 */
using System;
using Calnotor.BO.Core.Messages;
using Calnotor.Common;
using Calnotor.TableObjects;

namespace DorveRio.Sync
{
    public class WSFetchDto : Calnotor.ERP.Shared.Messages.WSFetchDto
    {
        Type m_ObjectType;

        public WSFetchDto(WSMessageList list) : base(list)
        {
        }

        public Type ObjectType
        {
            get { return m_ObjectType; }
            set
            {
                m_ObjectType = value;
                // Setting the type also sets MainTable to the type's name with an empty schema.
                // Setting null clears MainTable.
                MainTable = (m_ObjectType == null ? null : new QualifiedTableName(String.Empty, m_ObjectType.Name));
            }
        }

        public override void Execute()
        {
            // With no objects there is nothing to write, so no transaction is opened.
            if (Objects == null)
                return;

            var repository = Common.CommonSettings.DbRepository;
            var mapper = new ClientFromServerDtoMapper();

            using (var tx = repository.BeginWrite())
            {
                for (var i = 0; i < Objects.Count; i++)
                {
                    var dto = Objects[i];                   
                    mapper.Map((object)dto, m_ObjectType);
                }
                tx.Commit();
            }
        }
    }
}
