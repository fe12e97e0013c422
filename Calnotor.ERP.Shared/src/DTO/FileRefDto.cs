/*
 * Attaches a FileDto to a record named by database and table strings and by a CIncidentDto, with
 * an export_type.
 */
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class FileRefDto : PublicDataTransferObject
    {
        public FileDto file_id;
        public string ref_db;
        public string ref_table;
        public CIncidentDto ref_id;
        public FileExportType export_type;
        public DeleteJournalDto delete_journal_id;
    }
}
