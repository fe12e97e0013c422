/*
 * Gives column handles for the overtime_type data type, each built from
 * typeof(DorveRio.Do.overtime_type) and a column name string. Three columns (compensation,
 * applicable and builtin_type) each have a ...Helper companion with its own descriptor.
 */
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Do;

namespace DorveRio.Objects
{
		public static class OvertimeType
		{	
			public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "id");	
			public static FieldPropertyInfo Name = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "name");	
			public static FieldPropertyInfo Compensation = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "compensation");	
			public static FieldPropertyInfo CompensationHelper = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "compensation_helper");	
			public static FieldPropertyInfo Applicable = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "applicable");	
			public static FieldPropertyInfo ApplicableHelper = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "applicable_helper");	
			/// <summary>
			/// The employee and customer surcharge percentages are two independent columns, and no
			/// surcharge is calculated in this class.
			/// </summary>
			public static FieldPropertyInfo EmployeeSurchargePercent = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "employee_surcharge_percent");	
			public static FieldPropertyInfo CustomerSurchargePercent = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "customer_surcharge_percent");	
			public static FieldPropertyInfo BuiltinType = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "builtin_type");	
			public static FieldPropertyInfo BuiltinTypeHelper = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "builtin_type_helper");	
			public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(DorveRio.Do.overtime_type), "delete_journal_id");	
		}
}
