/*
 * SOrder header placed with a SupplierDto and linked to a commission CIncidentDto. It carries
 * shipment mode, call-order flag, note, creator, creation date and company.
 */
using System;
using Calnotor.BO;
using System.Xml.Serialization;

namespace Calnotor.ERP.Shared.DTO
{
    public class SOrderDto : CompanyDataTransferObject
    {
        public string note;
        public bool is_call_order;
        public CIncidentDto commission_c_incident_id;
        public ModeOfShipmentType mode_of_shipment;
        public SupplierDto supplier_id;
        public DateTime create_date;
        public AddressDto creator_address_id;
        public CompanyDto company_id { get; set; }
    }
}
