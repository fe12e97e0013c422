/*
 * Restricts overtime types to those applicable to employees when IsEmployee is set, and to
 * customers otherwise, so one of the two filters always applies.
 */
using DorveRio.Do;
using System.Linq;

namespace DorveRio.Repositories
{
    public class OvertimeTypeFilterContext : ListFilter<overtime_type>
    {
        public bool IsEmployee = false;
        public override IQueryable<overtime_type> ApplyFilter(IQueryable<overtime_type> query)
        {
            if (IsEmployee)
            {
                query = query.Where(a => a.applicable_helper == "Employee");
            }
            else
            {
                query = query.Where(a => a.applicable_helper == "Customer");
            }
            return query;
        }
    }
}
