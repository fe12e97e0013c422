/*
 * Links a SchedulerTaskDto to a SchedulerResourceDto; a SchedulerTaskResourceKind gives the kind
 * of link.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SchedulerTask2ResourceDto : PublicDataTransferObject
    {
        public SchedulerTaskDto scheduler_task_id;
        public SchedulerResourceDto scheduler_resource_id;
        public SchedulerTaskResourceKind kind;
        public DeleteJournalDto delete_journal_id;
    }
}
