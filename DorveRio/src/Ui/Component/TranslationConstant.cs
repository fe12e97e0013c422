using DorveRio.BaseObjects.Translation;

namespace DorveRio.Ui.Component
{
	/// <summary>
	/// Translation keys of the filter bars and header frames, named by their use.
	/// </summary>
	public static class TranslationConstant
	{
		public const TranslationType NEW = TranslationType.Common_New;
		public const TranslationType ALL_TASK = TranslationType.Filter_All;
		public const TranslationType CINCIDENT_ONLY = TranslationType.Filter_Appointment_CIncidentOnly;
		public const TranslationType CUSTOMER = TranslationType.Filter_Customer;
		public const TranslationType UNDONE_TASK = TranslationType.Filter_Appointment_UndoneOnly;
		public const TranslationType SHOW_ONLY_PLACE = TranslationType.Filter_Article_InStockPlace;
		public const TranslationType HIDE_RECORD = TranslationType.StocktakePosPage_FilterHidePos;
		public const TranslationType SHOW_RECORD = TranslationType.StocktakePosPage_FilterShowPos;
	}
}
