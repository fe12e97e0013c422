/*
 * Narrows a query of appointments for the logged-in user by resource ownership or access,
 * completion state, linked incident and one calendar day, then sorts by newest start; each flag
 * defaults to on.
 */
using System;
using System.Linq;

using DorveRio.Common;
using DorveRio.Do;

namespace DorveRio.Repositories
{
    public class AppointmentFilterContext : ListFilter<scheduler_appointment>
    {
        public bool IsUndone = true;
        public bool WithLoggedUser = true;
        public bool WithCIncidentOnly = true;
        public DateTimeOffset? FilterDate;
        public override IQueryable<scheduler_appointment> ApplyFilter(IQueryable<scheduler_appointment> query)
        {
            // When on, only appointments on resources the user owns remain; when off, those on any
            // resource the user may see, with private ones limited.
            if (WithLoggedUser)
            {
                query = SchedulerAppointmentRepository.OwnedAppointmentsForUser(query, DeviceConfig.LastLoggedUser);
            }
            else
            {
                query = SchedulerAppointmentRepository.AllowedAppointmentsForUser(query, DeviceConfig.LastLoggedUser);
            }
            if (IsUndone)
            {
                query = query.Where(a => a.completion_status_helper == "Undone" || a.completion_status_helper ==  null);
            }
            if (WithCIncidentOnly)
            {
                query = query.Where(a => a.c_incident_id != null);
            }
            if (FilterDate != null)
            {
                // d_start is the filter day's midnight and d_end is 23:59:59 that day, so an
                // appointment that starts the evening before and ends on the day still overlaps.
                DateTime d_start = ((DateTimeOffset)FilterDate).Date, d_end = d_start.AddDays(1).AddSeconds(-1);
                query = query.Where(a=> a.end_date >= d_start && a.start_date <= d_end);
            }
            return query.OrderByDescending(a => a.start_date);
        }
    }
}
