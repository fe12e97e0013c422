/*
 * Conversation attached to a CIncidentDto, with creator and creation date. User addresses are kept
 * in the string user_address_ids, besides the ConversationUserDto rows.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ConversationDto : PublicDataTransferObject
    {
        public CIncidentDto c_incident_id;

        public string user_address_ids;
        public DateTime create_date;
        public AddressDto creator_address_id;
        public DeleteJournalDto delete_journal_id;

    }
}
