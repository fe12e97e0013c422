/*
 * Links one user address to a ConversationDto. last_readed_date is null when none is recorded, and
 * color is held as an int.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ConversationUserDto : PublicDataTransferObject
    {
        public ConversationDto conversation_id;
        public AddressDto user_address_id;
        public DateTime? last_readed_date;
        public int color;
        public DeleteJournalDto delete_journal_id;

    }
}
