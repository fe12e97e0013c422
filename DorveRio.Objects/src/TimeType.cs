/*
 * Declares a Field.FieldPropertyInfo for each column named here for DorveRio.Do.time_type, built
 * from that type and a name literal when the class is first initialized. Six columns have a
 * companion whose literal adds _helper: incidentable, invoicable, customer_signature,
 * required_acceptance, handled_as and builtin_type. Unlike the time flow classes here, it has a
 * name column and no company_id.
 */
namespace DorveRio.Objects
{
    public static class TimeType
    {
		public static Field.FieldPropertyInfo Id =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("id"));

		public static Field.FieldPropertyInfo Name =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("name"));

		public static Field.FieldPropertyInfo Incidentable =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("incidentable"));

		/// <summary>
		/// Each _helper field comes directly after its base field, which makes a missing partner
		/// easy to spot, though nothing in the code depends on that order.
		/// </summary>
		public static Field.FieldPropertyInfo IncidentableHelper =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("incidentable_helper"));

		public static Field.FieldPropertyInfo Invoicable =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("invoicable"));

		public static Field.FieldPropertyInfo InvoicableHelper =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("invoicable_helper"));

		public static Field.FieldPropertyInfo CustomerSignature =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("customer_signature"));

		public static Field.FieldPropertyInfo CustomerSignatureHelper =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("customer_signature_helper"));

		/// <summary>
		/// SettlementByExpense, IsForWage, IsTimeSheet, CanAllDay and OvertimeAvailable have no
		/// _helper partner. Giving one a partner means a new field with its own literal.
		/// </summary>
		public static Field.FieldPropertyInfo SettlementByExpense =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("settlement_by_expense"));

		public static Field.FieldPropertyInfo RequiredAcceptance =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("required_acceptance"));

		public static Field.FieldPropertyInfo RequiredAcceptanceHelper =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("required_acceptance_helper"));

		public static Field.FieldPropertyInfo HandledAs =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("handled_as"));

		public static Field.FieldPropertyInfo HandledAsHelper =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("handled_as_helper"));

		public static Field.FieldPropertyInfo IsForWage =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("is_for_wage"));

		public static Field.FieldPropertyInfo IsTimeSheet =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("is_time_sheet"));

		public static Field.FieldPropertyInfo CanAllDay =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("can_all_day"));

		public static Field.FieldPropertyInfo OvertimeAvailable =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("overtime_available"));

		public static Field.FieldPropertyInfo BuiltinType =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("builtin_type"));

		public static Field.FieldPropertyInfo BuiltinTypeHelper =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("builtin_type_helper"));

		/// <summary>
		/// DeleteJournalId uses the same literal as the time flow classes, here bound to
		/// DorveRio.Do.time_type.
		/// </summary>
		public static Field.FieldPropertyInfo DeleteJournalId =
			new Field.FieldPropertyInfo(typeof(DorveRio.Do.time_type), ("delete_journal_id"));

	}
}
