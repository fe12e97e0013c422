/*
 * Company-scoped stock and time-recording DTOs. StockDto, StockPlaceDto and StockPosDto form a
 * chain, where a position names its stock, place and article along with quantities and a buy
 * price. TimeFlowDto is an employee's time record on an incident, carrying signatures and
 * satisfaction values. The article, charge, set and position rows each point back to a TimeFlowDto
 * through time_flow_id, and work-tag rows hang off a TimeFlowPosDto. TimeFlowPosDto repeats
 * employee_id and c_incident_id alongside its time_flow_id.
 */
using System;
using Calnotor.BO.Core.DTO; 
using Calnotor.ERP.Shared.DTO; 

namespace Calnotor.ERP.Shared.DTO
{
	public class StockDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public AddressDto address_id;
		public string name;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public StockDto() { }
	}

	public class StockPlaceDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public StockDto stock_id;
		public string name;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public StockPlaceDto() { }
	}

	public class StockPosDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		/// <summary>
		/// stock_id is held directly and also through stock_place_id.stock_id. This class does not
		/// tie the two together.
		/// </summary>
		public StockDto stock_id;
		public ArticleDto article_id;
		public StockPlaceDto stock_place_id;
		public string article_ident_numbers;
		public ArticleUnitDto article_unit_id;
		public int price_unit;
		public decimal stock_quantity;
		public decimal reserved_quantity;
		public decimal buy_price;
		public decimal safety_quantity;
		public DeleteJournalDto delete_journal_id;
		public CompanyDto company_id { get; set; }

        public StockPosDto() { }
	}

	public class TimeFlowDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public EmployeeDto employee_id;
		public CIncidentDto c_incident_id;
		public TimeTypeDto time_type_id;
		public string work_description_rich_text_id;
		public string number;
		public DateTime start_date;
		/// <summary>
		/// Nullable, while start_date is required, so a record can be stored before it has an end.
		/// </summary>
		public DateTime? end_date;
		public SignatureFailureReasonDto signature_failure_reason_id;
		/// <summary>
		/// Both signatures are kept as raw byte arrays. signature_customer_date is a separate
		/// nullable value and is not derived from the image.
		/// </summary>
		public byte[] signature_customer_image;
		public byte[] signature_employee_image;
		public DateTime? signature_customer_date;
		public bool osm_submitted;
		public bool work_done;
		/// <summary>
		/// The customer and the employee ratings share CustomerSatisfactionType, and both are
		/// nullable.
		/// </summary>
		public CustomerSatisfactionType? customer_satisfaction;
		public CustomerSatisfactionType? employee_satisfaction;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public CompanyDto company_id { get; set; }

        public TimeFlowDto() { }
	}

	public class TimeFlowArticleDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public ArticleAccountTransferDto src_pos_ref_id;
		/// <summary>
		/// Nullable, as in TimeFlowChargeDto and TimeFlowSetDto, so a row can exist without a
		/// quantity.
		/// </summary>
		public decimal? quantity;
		public string rich_text_id;
		public ArticleUnitDto article_unit_id;
		public int price_unit;
		public decimal buy_price;
		public decimal sale_price;
		/// <summary>
		/// Held as one string, the same as on StockPosDto and CIncidentDto.
		/// </summary>
		public string article_ident_numbers;
		public ArticleDto article_id;
		public TimeFlowDto time_flow_id;
		public StockDto stock_id;
		public CompanyDto company_id { get; set; }

        public TimeFlowArticleDto() { }
	}

	public class TimeFlowChargeDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public ArticleDto article_id;
		public decimal? quantity;
		public TimeFlowDto time_flow_id;
		public CompanyDto company_id { get; set; }

        public TimeFlowChargeDto() { }
	}

	public class TimeFlowPosDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public EmployeeDto employee_id;
		public TimeTypeDto time_type_id;
		public OvertimeTypeDto employee_overtime_type_id;
		public OvertimeTypeDto customer_overtime_type_id;
		public CIncidentDto c_incident_id;
		public TimeFlowDto time_flow_id;
		public DateTime work_date;
		/// <summary>
		/// The start time, end time and duration are each nullable and stored separately. This
		/// class does not compute duration from the start and end times.
		/// </summary>
		public TimeSpan? work_start_time;
		public TimeSpan? work_end_time;
		public bool is_all_day;
		public TimeSpan? duration;
		public bool use_work_value;
		public string work_description_text;
		public CompanyDto company_id { get; set; }

        public TimeFlowPosDto() { }
	}

	public class TimeFlowPosWorkTagDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public TimeFlowPosDto time_flow_pos_id;
		public ArticleWorkTagDto article_work_tag_id;
		public TimeSpan? duration;
		public string custom_work_description_text;
		public CompanyDto company_id { get; set; }

        public TimeFlowPosWorkTagDto() { }
	}

	/// <summary>
	/// Has the same three fields as TimeFlowChargeDto; only the type tells the two apart.
	/// </summary>
	public class TimeFlowSetDto : CompanyDataTransferObject, ICompanyDataTransferObject
	{
		public ArticleDto article_id;
		public decimal? quantity;
		public TimeFlowDto time_flow_id;
		public CompanyDto company_id { get; set; }

        public TimeFlowSetDto() { }
	}
}
