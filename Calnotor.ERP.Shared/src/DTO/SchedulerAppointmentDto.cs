/*
 * Calendar appointment tied to a CustomerDto and a CIncidentDto. It holds type, start and end,
 * all-day and private flags, completion status, category and resources given as strings, plus
 * original times, creator and delete journal link.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SchedulerAppointmentDto : PublicDataTransferObject
    {
        public SchedulerAppointmentType appointment_type;
        public CustomerDto customer_id;
        public CIncidentDto c_incident_id;
        public bool is_all_day;
        public SchedulerCompletionStatusType completion_status;
        /// <summary>
        /// start_date and end_date are not nullable, so every appointment carries both times.
        /// </summary>
        public System.DateTime start_date;
        public System.DateTime end_date;
        public string subject;
        public string location;
        public string description;
        public SchedulerCategoryDto scheduler_category_id;
        public string resource_ids;
        public string resource_ids_xml;
        public bool is_private;

        // on flush
        public DateTime original_start_date;
        public DateTime original_end_date;
        public DeleteJournalDto delete_journal_id;
        public DateTime create_date;
        public AddressDto creator_address_id;
    }
}
