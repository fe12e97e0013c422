/*
 * Links one user address to a SchedulerResourceDto with a can_edit flag.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SchedulerResourceUserDto : PublicDataTransferObject
    {
        public SchedulerResourceDto scheduler_resource_id;
        public AddressDto user_address_id;
        public bool can_edit;
        public DeleteJournalDto delete_journal_id;
    }
}
