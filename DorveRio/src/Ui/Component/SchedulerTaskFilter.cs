/*
 * Builds the scheduler task filter bar and clears its check boxes. RenderSchedulerTaskFilter adds
 * one "all tasks" image and three check boxes to the given filter, and wires each one to its own
 * callback through a tap gesture. SetUnCheckAllFilter resets the three check boxes and leaves the
 * "all tasks" image as it is.
 */
using System;
using DorveRio.BaseObjects.Translation;
using Xamarin.Forms;

namespace DorveRio.Ui.Component
{
	public static class SchedulerTaskFilter
	{
		public static void RenderSchedulerTaskFilter(TELRIRIXFilterSchedulerTask filterObj,
                                                 Action showAllSchedulerTask,
                                                 Action showCIncident,
                                                 Action showCustomer,
                                                 Action showUndone)
		{
			var allTaskCheckbox = filterObj.AddImage(TELRIRIXFilterFrame.FilterState.All, TranslationManager.GetTranslation(TranslationConstant.ALL_TASK));
            // Each callback is wrapped in a delegate and only invoked when the item is tapped, so
            // a null Action fails at tap time rather than while the bar is rendered.
            allTaskCheckbox.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(delegate () { showAllSchedulerTask(); })
            });

			var cIncidentCheckbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.CIncidentOnly, TranslationManager.GetTranslation(TranslationConstant.CINCIDENT_ONLY));
			cIncidentCheckbox.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(delegate () { showCIncident(); })
			});

			var customerCheckbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.Customer, TranslationManager.GetTranslation(TranslationConstant.CUSTOMER));
			customerCheckbox.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(delegate () { showCustomer(); })
			});

			// The undone entry is the only one passed true as the third AddCheckBox argument, so
			// it is set up differently from the other two.
			var undoneCheckbox = filterObj.AddCheckBox(TELRIRIXFilterFrame.FilterState.UndoneFilter, TranslationManager.GetTranslation(TranslationConstant.UNDONE_TASK), true);
			undoneCheckbox.GestureRecognizers.Add(new TapGestureRecognizer
			{
				Command = new Command(delegate () { showUndone(); })
			});
		}
        
		/// <summary>
		/// The parameter is the base TELRIRIXFilterFrame type, so each subclass's SetBoxUnChecked
		/// override decides how a given state is cleared.
		/// </summary>
		public static void SetUnCheckAllFilter(TELRIRIXFilterFrame filterObj)
		{
			filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.CIncidentOnly);
			filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.Customer);
			filterObj.SetBoxUnChecked(TELRIRIXFilterFrame.FilterState.UndoneFilter);
		}
	}
}
