/*
 * File metadata and content: type, name, size, filename, last write time, and the raw bytes in
 * image_data.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class FileDto : PublicDataTransferObject
    {
        public FileType type;
        public string name;
        public long size;
        public string filename;
        public DateTime last_write_time;
        public byte[] image_data;
        public DeleteJournalDto delete_journal_id;
    }
}
