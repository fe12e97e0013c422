/*
 * Holds one FieldPropertyInfo per name for the type article_account_transfer, using the same
 * construction and naming rule as the other classes. Each field is created once, when the class is
 * first used.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects {

	public static class ArticleAccountTransfer {

		public static FieldPropertyInfo Id = new FieldPropertyInfo( typeof( article_account_transfer ), "id" );
		public static FieldPropertyInfo CompanyId = new FieldPropertyInfo( typeof( article_account_transfer ), "company_id" );
		public static FieldPropertyInfo Type = new FieldPropertyInfo( typeof( article_account_transfer ), "type" );
		public static FieldPropertyInfo TypeHelper = new FieldPropertyInfo( typeof( article_account_transfer ), "type_helper" );
		/// <summary>
		/// A one-letter part is capitalised like any other, so c_incident_id gives CIncidentId.
		/// </summary>
		public static FieldPropertyInfo CIncidentId = new FieldPropertyInfo( typeof( article_account_transfer ), "c_incident_id" );
		public static FieldPropertyInfo ArticleId = new FieldPropertyInfo( typeof( article_account_transfer ), "article_id" );
		public static FieldPropertyInfo IsCorrective = new FieldPropertyInfo( typeof( article_account_transfer ), "is_corrective" );
		public static FieldPropertyInfo RestInQuantity = new FieldPropertyInfo( typeof( article_account_transfer ), "rest_in_quantity" );
		public static FieldPropertyInfo TransferDate = new FieldPropertyInfo( typeof( article_account_transfer ), "transfer_date" );
		public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo( typeof( article_account_transfer ), "delete_journal_id" );

	}
}
