/*
 * Named scheduler category with a color stored as an int.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SchedulerCategoryDto : PublicDataTransferObject
    {
        public string name;
        public int color;
        public DeleteJournalDto delete_journal_id;
    }
}
