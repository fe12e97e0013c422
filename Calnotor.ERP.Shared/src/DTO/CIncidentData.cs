/*
 * Company-scoped DTOs for the incident workflow. A CIncidentDto ties together a customer, a
 * project, service objects, addresses and the request, offer and order raised for it, and each of
 * those documents points back to the incident and to a Boq. A Boq's BoqPos rows can nest through
 * parent_boq_pos_id, and the request, offer and order position rows each reference a BoqPos and
 * add quantity and price fields. Osm, OsmRoom and OsmPos also hang off an incident. Because the
 * references run both ways (incident to request to incident), a fully populated graph contains
 * cycles.
 */
using System;
using Calnotor.BO.Core.DTO; 
using Calnotor.ERP.Shared.DTO; 

namespace Calnotor.ERP.Shared.DTO
{
	public class ProjectDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public CustomerDto customer_id;
		public string subject;
		public string number;
		public string note;
		/// <summary>
		/// This is an auto-property, unlike the surrounding fields. Every class in these files that
		/// implements ICompanyDataTransferObject declares company_id the same way.
		/// </summary>
		public CompanyDto company_id { get; set; }

        public ProjectDto() { }
	}

	public class CIncidentDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public CustomerDto customer_id;
		public CRequestDto c_request_id;
		public COfferDto c_offer_id;
		public COrderDto c_order_id;
		public ProjectDto project_id;
		public ServiceObjectMaintenanceDto service_object_maintenance_id;
		public ServiceObjectDto service_object_id;
		public string number;
		public string name;
		public string customer_ref_number;
		public string customer_commission;
		public string subject;
		public string note;
		public string reachable_phone;
		public string reachable_when;
		/// <summary>
		/// Nullable, unlike create_date, so an incident can exist without an acquisition date.
		/// </summary>
		public DateTime? acquisition_date;
		public AddressDto manager_address_id;
		public AddressDto acquisition_address_id;
		public AddressRelDto counterpart_address_rel_id;
		public AddressRelDto delivery_address_rel_id;
		public AddressRelDto invoice_address_rel_id;
		/// <summary>
		/// accept_state, finish_state, is_finished and work_done are independent members, and
		/// nothing in this class derives one from another.
		/// </summary>
		public AcceptanceType accept_state;
		public FinishStateType finish_state;
		public bool is_finished;
		public bool work_done;
        public CIncidentSettlementType? settlement;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public bool is_archived;
        public string article_ident_numbers;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public CIncidentDto() { }
	}

	public class BoqDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public string number;
		public string commissions;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public BoqDto() { }
	}

	public class BoqPosDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
	    public int order_nr;
		public string pos_number;
		public BoqPosType pos_type;
		public BoqPosKindType pos_kind;
		/// <summary>
		/// A self-reference to the enclosing position, which lets positions form a tree within one
		/// Boq. is_sub_pos is a separate flag and is not computed from this reference.
		/// </summary>
		public BoqPosDto parent_boq_pos_id;
		public BoqDto boq_id;
		public ClosedStateType closed_state;
		public bool is_sub_pos;
		public ArticleDto article_id;
		public ArticleUnitDto article_unit_id;
		/// <summary>
		/// Stored as strings, not as DTO references like the other _id fields.
		/// </summary>
		public string short_rich_text_id;
		public string long_rich_text_id;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public BoqPosDto() { }
	}

	/// <summary>
	/// Abstract, so it is only ever created through a subclass. It repeats BoqPosDto's descriptive
	/// fields next to its boq_pos_id reference and adds its own quantity.
	/// </summary>
	public abstract class PosTableDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public BoqPosDto boq_pos_id;
		public decimal quantity;
        public int order_nr;
		public string pos_number;
		public BoqPosType pos_type;
		public bool is_sub_pos;
		public ArticleDto article_id;
		public ArticleUnitDto article_unit_id;
		public string short_rich_text_id;
		public string long_rich_text_id;
		public CompanyDto company_id { get; set; }

        protected PosTableDto() { }
	}

	public class CRequestDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public CIncidentDto c_incident_id;
		public string number;
		public string subject;
		public string note;
		public BoqDto boq_id;
		public ClosedStateType closed_state;
		public DateTime create_date;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public CRequestDto() { }
	}

	/// <summary>
	/// Derives from the public base and has no company_id. Its link to a company runs only through
	/// c_request_id.
	/// </summary>
	public class CRequestPosDto : PublicDataTransferObject
	{
		public CRequestDto c_request_id;
		public BoqPosDto boq_pos_id;
		public decimal quantity;
		public decimal final_sale_price_sum;
		public int price_unit;
		public DeleteJournalDto delete_journal_id;

        public CRequestPosDto() { }
	}

	/// <summary>
	/// Has the same fields as CRequestDto, plus an accept_state.
	/// </summary>
	public class COfferDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public CIncidentDto c_incident_id;
		public AcceptanceType accept_state;
		public string number;
		public string subject;
		public string note;
		public BoqDto boq_id;
		public ClosedStateType closed_state;
		public DateTime create_date;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public COfferDto() { }
	}

	/// <summary>
	/// Same shape as CRequestPosDto, but it points at an offer instead of a request.
	/// </summary>
	public class COfferPosDto : PublicDataTransferObject
	{
		public COfferDto c_offer_id;
		public BoqPosDto boq_pos_id;
		public decimal quantity;
		public decimal final_sale_price_sum;
		public int price_unit;
		public DeleteJournalDto delete_journal_id;

        public COfferPosDto() { }
	}

	/// <summary>
	/// Same fields as COfferDto, including accept_state.
	/// </summary>
	public class COrderDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public CIncidentDto c_incident_id;
		public AcceptanceType accept_state;
		public string number;
		public string subject;
		public string note;
		public BoqDto boq_id;
		public ClosedStateType closed_state;
		public DateTime create_date;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public COrderDto() { }
	}

	/// <summary>
	/// Same shape as CRequestPosDto, but it points at an order.
	/// </summary>
	public class COrderPosDto : PublicDataTransferObject
	{
		public COrderDto c_order_id;
		public BoqPosDto boq_pos_id;
		public decimal quantity;
		public decimal final_sale_price_sum;
		public int price_unit;
		public DeleteJournalDto delete_journal_id;

        public COrderPosDto() { }
	}

	public class OsmRoomDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
        /// <summary>
        /// Declared as short, while order_nr on the position types is int.
        /// </summary>
        public short order_nr;
		public CIncidentDto c_incident_id;
		public string name;
		public string note;
		public AddressDto creator_address_id;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public OsmRoomDto() { }
	}

	public class OsmDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public CIncidentDto c_incident_id;
		public TimeFlowDto time_flow_id;
		public short? osm_number;
		public string sheet_number;
		public DateTime? execution_date;
		public string note;
		public SignatureFailureReasonDto signature_failure_reason_id;
		/// <summary>
		/// The customer-signature flag and the signature image bytes are separate members, and
		/// neither is set from the other.
		/// </summary>
		public bool signature_customer;
		public byte[] signature_customer_image;
		public CompanyDto company_id { get; set; }

        public OsmDto() { }
	}

	public class OsmPosDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public OsmDto osm_id;
		public OsmRoomDto osm_room_id;
		public BoqPosDto boq_pos_id;
		public decimal quantity;
		/// <summary>
		/// The formula is kept as text next to the quantity. Nothing in this class evaluates it.
		/// </summary>
		public string calculation_formula;
		public CompanyDto company_id { get; set; }

        public OsmPosDto() { }
	}

}
