/*
 * Builds list data for one employee's time entries from a start day. The constructor walks the
 * entries in work-date order, formats each as a row and keeps a running seconds total per day. The
 * first entry of a new date receives the previous day's total, its difference from that day's cost
 * and a header object. Rows carrying a positive total are then grouped by that header object into
 * ObservableGroupCollection instances.
 */
using System.Collections.ObjectModel;

namespace DorveRio.Ui.Pages.EvaluationPage
{
    using Do;
    using Repositories;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DorveRio.Common;
    using Ui.Utilities.HelpClass;

    public class WorkTimeViewModel
    {
        public IList<WorktTmeModel> Items { get; private set; }

        private IList<WorktTmeModel> ItemList { get; set; }

        public List<ObservableGroupCollection<WorktGroupTmeModel, WorktTmeModel>> GroupedData { get; set; }

        public List<WorktTmeModel> GroupedItems { get; set; }

        public List<WorktGroupTmeModel> GroupListItems { get; set; }

        /// <summary>
        /// When the repository yields no entries, Items, GroupedData and GroupedItems stay null.
        /// </summary>
        public WorkTimeViewModel(employee employeeId, DateTime startWorkDay)
        {
            var list = new List<WorktTmeModel>();
            var workingTimes = TimeFlowPosRepository.AllOrderByWorkDate(employeeId, startWorkDay).ToList();
            DateTime? lastDate = null;
            DateTimeOffset lastWorkDate = default;
            var sumSeconds = 0;
            foreach (var timeFlowPos in workingTimes)
            {
                var item = new WorktTmeModel();
                var employeeCost = EmployeeCostRepository.GetEmployeeDayCost(timeFlowPos.employee_id, timeFlowPos.work_date.Date);
                // Missing start or end times count as zero through GetValueOrDefault, and the
                // result is added to the day's running total below.
                var diffTime = timeFlowPos.work_end_time.GetValueOrDefault() - timeFlowPos.work_start_time.GetValueOrDefault();
                item.WorkDate = timeFlowPos.work_date.ToDateFormat();
                item.EmployeeName = timeFlowPos.employee_id.address_id.forename + " " + timeFlowPos.employee_id.address_id.name;
                item.WorkTime = Utils.FullFormatSeconds(diffTime);
                item.EmployeeCost = Utils.FullFormatSeconds(employeeCost);
                item.WorkTimeTypeName = timeFlowPos.time_type_id.name;
                item.DayText = HelperClass.GetDayOfDate(timeFlowPos.work_date);
                // A day's total is attached only when a later entry with another date follows it.
                // Example: Mon 3600 s, Mon 1800 s, Tue 7200 s, with a Monday cost of 7200 s, gives
                // the Tuesday row a sum of 5400 and a diff of -1800.
                if (lastDate != null && lastDate != timeFlowPos.work_date.Date)
                {
                    var dayDiff = sumSeconds - EmployeeCostRepository.GetEmployeeDayCost(timeFlowPos.employee_id, lastDate.Value);
                    item.WorkTimeDiff = Utils.FullFormatSeconds(dayDiff);
                    item.SumText = Utils.FormatSeconds(sumSeconds);
                    item.HeadingText =  item.SumText + lastWorkDate.ToDateFormat() + "  " + item.SumText + "  " + item.WorkTimeDiff;
                    item.WorkTimeSum = sumSeconds;
                    item.GroupObject = new WorktGroupTmeModel
                    {
                        WorkDate = lastWorkDate.ToDateFormat(),
                        WorkTimeDiff = Utils.FullFormatSeconds(dayDiff),
                        SumText =  Utils.FormatSeconds(sumSeconds),
                        WorkTimeSum = sumSeconds.ToString()
                    };
                    // A negative difference colours the header red and a positive one green; an
                    // exact match leaves HeaderColor unset.
                    if (dayDiff < 0)
                    {
                        item.HeaderColor = Xamarin.Forms.Color.Red;
                    }
                    else
                        if (dayDiff > 0)
                    {
                        item.HeaderColor = Xamarin.Forms.Color.Green;
                    }

                    lastDate = null;
                    // The new day's total restarts here and then takes the current entry's
                    // seconds, because this entry already belongs to the new date.
                    sumSeconds = 0;
                }
                else
                {
                    item.WorkTimeSum = 0;
                    item.SumText = "";
                    item.HeadingText = "";
                    item.WorkTimeDiff = "";
                }
                item.WorkTimeText = item.WorkDate + "  " +
                   item.EmployeeCost + " " + item.WorkTimeTypeName;
                sumSeconds += diffTime;
                list.Add(item);

                lastDate = timeFlowPos.work_date.Date;
                lastWorkDate = timeFlowPos.work_date;
            }

            if (list.Count > 0)
            {
                Items = list;
                // Only rows holding a closed-out day's total pass the filter, and each such row
                // carries its own newly created GroupObject.
                GroupedData = Items.Where(t => t.WorkTimeSum > 0).GroupBy(t => t.GroupObject, t => t).Select(
                    t => new ObservableGroupCollection<WorktGroupTmeModel, WorktTmeModel>(t)).ToList();
                GroupedItems = Items.Where(t => t.WorkTimeSum > 0).ToList();
            }
            
        }
    }

    public class ObservableGroupCollection<S, T> : ObservableCollection<T>
    {
        private readonly S _key;
        /// <summary>
        /// Copies the group's elements into the observable collection and keeps its key, which Key
        /// exposes to bindings.
        /// </summary>
        public ObservableGroupCollection(IGrouping<S, T> group) :base(group)
        {
            _key = group.Key;
        }

        public S Key => _key;
    }

}
