/*
 * Holds one FieldPropertyInfo per name for the type article, created from typeof(article) and each
 * string when the class is first used. Field names follow the strings by capitalising each
 * underscore-separated part, so is_in_stock gives IsInStock. Numbered strings keep their digit on
 * the last word. The class has no methods, so callers simply pick the field they need.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class Article {

		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( article ), "id" );
		public static FieldPropertyInfo CatalogId = new FieldPropertyInfo( typeof( article ), "catalog_id" );
		public static FieldPropertyInfo Type = new FieldPropertyInfo( typeof( article ), "type" );
		public static FieldPropertyInfo TypeHelper = new FieldPropertyInfo( typeof( article ), "type_helper" );
		public static FieldPropertyInfo Number = new FieldPropertyInfo( typeof( article ), "number" );
		public static FieldPropertyInfo Ean = new FieldPropertyInfo( typeof( article ), "ean" );
		public static FieldPropertyInfo EanLabel = new FieldPropertyInfo( typeof( article ), "ean_label" );
		public static FieldPropertyInfo Searchkey = new FieldPropertyInfo( typeof( article ), "searchkey" );
		public static FieldPropertyInfo CustomNumber = new FieldPropertyInfo( typeof( article ), "custom_number" );
		public static FieldPropertyInfo CustomSearchkey = new FieldPropertyInfo( typeof( article ), "custom_searchkey" );
		/// <summary>
		/// number_searchkey_label has three parts and gives NumberSearchkeyLabel; it is a separate
		/// instance from Number and Searchkey.
		/// </summary>
		public static FieldPropertyInfo NumberSearchkeyLabel = new FieldPropertyInfo( typeof( article ), "number_searchkey_label" );
		public static FieldPropertyInfo IsInStock = new FieldPropertyInfo( typeof( article ), "is_in_stock" );
		public static FieldPropertyInfo IsInStockHelper = new FieldPropertyInfo( typeof( article ), "is_in_stock_helper" );
		public static FieldPropertyInfo Manufacturer = new FieldPropertyInfo( typeof( article ), "manufacturer" );
		public static FieldPropertyInfo ArticleUnitId = new FieldPropertyInfo( typeof( article ), "article_unit_id" );
		public static FieldPropertyInfo PriceUnit = new FieldPropertyInfo( typeof( article ), "price_unit" );
		/// <summary>
		/// rich_text_id1 maps to RichTextId1, with the digit kept on the last word and no
		/// underscore. RichTextId2 and RichTextId3 follow in the same way.
		/// </summary>
		public static FieldPropertyInfo RichTextId1 = new FieldPropertyInfo( typeof( article ), "rich_text_id1" );
		public static FieldPropertyInfo RichTextId2 = new FieldPropertyInfo( typeof( article ), "rich_text_id2" );
		public static FieldPropertyInfo RichTextId3 = new FieldPropertyInfo( typeof( article ), "rich_text_id3" );
		public static FieldPropertyInfo CustomRichTextId = new FieldPropertyInfo( typeof( article ), "custom_rich_text_id" );
		/// <summary>
		/// custom_rich_text_id2 pairs with custom_rich_text_id on the line above. That first name
		/// carries no digit, so its field is CustomRichTextId rather than CustomRichTextId1.
		/// </summary>
		public static FieldPropertyInfo CustomRichTextId2 = new FieldPropertyInfo( typeof( article ), "custom_rich_text_id2" );
		public static FieldPropertyInfo BuyPrice = new FieldPropertyInfo( typeof( article ), "buy_price" );
		public static FieldPropertyInfo SalePrice = new FieldPropertyInfo( typeof( article ), "sale_price" );
		public static FieldPropertyInfo SaleListPrice = new FieldPropertyInfo( typeof( article ), "sale_list_price" );
		/// <summary>
		/// gross_unit_sale_price has four parts and gives GrossUnitSalePrice; like every other
		/// field, it holds only a name and no value.
		/// </summary>
		public static FieldPropertyInfo GrossUnitSalePrice = new FieldPropertyInfo( typeof( article ), "gross_unit_sale_price" );
		public static FieldPropertyInfo IsFavourite = new FieldPropertyInfo( typeof( article ), "is_favourite" );
		public static FieldPropertyInfo FavouriteFormat = new FieldPropertyInfo( typeof( article ), "favourite_format" );
		public static FieldPropertyInfo IsBlocked = new FieldPropertyInfo( typeof( article ), "is_blocked" );
		public static FieldPropertyInfo IsDisabled = new FieldPropertyInfo( typeof( article ), "is_disabled" );
		public static FieldPropertyInfo IdentNumberRequired = new FieldPropertyInfo( typeof( article ), "ident_number_required" );
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( article ), "delete_journal_id" );

	}
}
