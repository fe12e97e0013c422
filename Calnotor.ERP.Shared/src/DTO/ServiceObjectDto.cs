/*
 * Service object of a customer, linked to a ServiceAgreementDto, with number, name, note, creation
 * data and company; devices and maintenance entries point to it.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class ServiceObjectDto : CompanyDataTransferObject
    {
        public CustomerDto customer_id;
        public ServiceAgreementDto service_agreement_id;
        public string number;
        public string name;
        public string note;
        public DateTime create_date;
        public AddressDto creator_address_id;
        public DeleteJournalDto delete_journal_id;
        public CompanyDto company_id { get; set; }
    }
}
