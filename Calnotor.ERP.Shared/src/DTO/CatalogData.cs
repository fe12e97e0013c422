/*
 * Public catalog data. A catalog owns articles and article groups, and each article names its
 * unit, prices and up to three rich-text ids. An ArticleIdentDto records an ident number for one
 * article. An ArticleIdentRelDto places that ident in a stock and links it to a stock position,
 * and it can chain to the relation it came from.
 */
using System;
using Calnotor.BO.Core.DTO; 
using Calnotor.ERP.Shared.DTO; 

namespace Calnotor.ERP.Shared.DTO
{
	public class CatalogDto : PublicDataTransferObject
	{
		public AddressDto address_id;
		public CatalogKindType? kind;
		public string name;
		/// <summary>
		/// Held as a single string rather than as CompanyDto references like company_id elsewhere.
		/// </summary>
		public string company_ids;
		public ArticlePresenceType article_presence;
		public DeleteJournalDto delete_journal_id;

        public CatalogDto() { }
	}

	public class ArticleDto : PublicDataTransferObject
	{
		public CatalogDto catalog_id;
		public string number;
		public string ean;
		public string searchkey;
		public string supplier_number;
		public string manufacturer;
		public string manufacturer_type;
		public string manufacturer_number;
		public string custom_number;
		public string custom_searchkey;
		public bool is_in_stock;
		public ArticleUnitDto article_unit_id;
		public int price_unit;
		public decimal sale_price;
		public decimal sale_list_price;
		public decimal gross_unit_sale_price;
		public bool is_favourite;
		public bool is_blocked;
		public ArticleType? type;
		public string rich_text_id1;
		public string rich_text_id2;
		public string rich_text_id3;
		public bool ident_number_required;
		public DeleteJournalDto delete_journal_id;

		public ArticleDto() { }
	}

	public class ArticleIdentDto : PublicDataTransferObject
	{
		public ArticleDto article_id;
		public string ident_number;
		public string note;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public DeleteJournalDto delete_journal_id;

		public ArticleIdentDto() { }
	}

	public class ArticleIdentRelDto : PublicDataTransferObject
	{
		public ArticleIdentDto article_ident_id;
		public StockDto stock_id;
		/// <summary>
		/// A self-reference to another ident relation, so a chain of relations can be followed back
		/// through it.
		/// </summary>
		public ArticleIdentRelDto source_article_ident_rel;
		public StockPosDto ref_id;
		/// <summary>
		/// ref_table and ref_db are kept as strings next to ref_id, the same pattern AddressRelDto
		/// uses with parent_ref_table and parent_ref_db.
		/// </summary>
		public string ref_table;
		public string ref_db;
		public string remark;
		/// <summary>
		/// Nullable, while create_date is always present.
		/// </summary>
		public DateTime? discharge_date;
		public DateTime create_date;
		public AddressDto creator_address_id;
		public DeleteJournalDto delete_journal_id;

        public ArticleIdentRelDto() { }
	}

	/// <summary>
	/// Unlike the other catalog types, it has no delete_journal_id.
	/// </summary>
	public class ArticleGrpDto : PublicDataTransferObject
	{
		public CatalogDto catalog_id;
		public string number;
		public string name;

        public ArticleGrpDto() { }
	}

	public class ArticleUnitDto : PublicDataTransferObject
	{
		public string unit_text;
		public DeleteJournalDto delete_journal_id;

        public ArticleUnitDto() { }
	}

    /// <summary>
    /// TimeFlowPosWorkTagDto references this type and adds its own duration and description.
    /// </summary>
    public class ArticleWorkTagDto : PublicDataTransferObject
    {
        public string number;
        public string name;
        public decimal sale_price;
        public DeleteJournalDto delete_journal_id;

        public ArticleWorkTagDto() { }
    }
}
