/*
 * One message of a ConversationDto: its text, creation date, creator address and delete journal
 * link.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ConversationMessageDto : PublicDataTransferObject
    {
        public ConversationDto conversation_id;
        public string message_text;

        public DateTime create_date;
        public AddressDto creator_address_id;
        public DeleteJournalDto delete_journal_id;

    }
}
