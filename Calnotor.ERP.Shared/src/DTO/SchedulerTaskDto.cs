/*
 * Scheduler task for a customer and a CIncidentDto that also names a record by database and table
 * strings. It carries status, importance, subject, description, and owner and delegate resources.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SchedulerTaskDto : PublicDataTransferObject
    {
        public CustomerDto customer_id;
        public CIncidentDto c_incident_id;
        public string ref_db;
        public string ref_table;
        public SchedulerCompletionStatusType completion_status;
        /// <summary>
        /// start_date and due_date are nullable, so a task may have neither date.
        /// </summary>
        public DateTime? start_date;
        public DateTime? due_date;
        public SchedulerTaskImportanceType importance;
        public string subject;
        public string description;
        public SchedulerResourceDto owner_scheduler_resource_id;
        public SchedulerResourceDto delegated_to_scheduler_resource_id;
        public DateTime create_date;
        public AddressDto creator_address_id;
        public DeleteJournalDto delete_journal_id;
    }
}
