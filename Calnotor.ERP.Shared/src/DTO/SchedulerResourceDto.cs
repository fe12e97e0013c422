/*
 * Scheduler resource with a name and an owner address; its users are kept in the string
 * user_address_ids and as SchedulerResourceUserDto rows.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SchedulerResourceDto : PublicDataTransferObject
    {
        public string name;
        public AddressDto owner_address_id;
        public string user_address_ids;
        public DateTime create_date;
        public AddressDto creator_address_id;
        public DeleteJournalDto delete_journal_id;
    }
}
