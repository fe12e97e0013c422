/*
 * Holds one article account transfer: linked CIncidentDto, ArticleDto, DeleteJournalDto and
 * CompanyDto objects plus transfer_date and rest_in_quantity.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ArticleAccountTransferDto : CompanyDataTransferObject
    {
        public CIncidentDto c_incident_id;
        public ArticleDto article_id;
        public DateTime transfer_date;
        public decimal rest_in_quantity;
        public DeleteJournalDto delete_journal_id;
        public CompanyDto company_id { get; set; }
    }
}
