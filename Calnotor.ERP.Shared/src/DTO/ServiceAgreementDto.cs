/*
 * Customer service agreement with number, subject, description, is_active flag, creation data and
 * company; ServiceObjectDto links back to it.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ServiceAgreementDto : CompanyDataTransferObject
    {
        public CustomerDto customer_id;
        public string number;
        public string subject;
        public string description;
        public bool is_active;
        public System.DateTime create_date;
        public AddressDto creator_address_id;
        public DeleteJournalDto delete_journal_id;
        public CompanyDto company_id { get; set; }
    }
}
