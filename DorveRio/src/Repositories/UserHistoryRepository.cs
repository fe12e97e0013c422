/*
 * Returns user_history rows from CommonSettings.DbRepository, unfiltered or, for one user, only
 * those at or after a start time, newest first.
 */
using System.Linq;
using DorveRio.Do;
using DorveRio.Common;
using DorveRio.Repository;
using System;

namespace DorveRio.Repositories
{
	public static class UserHistoryRepository
	{
		public static IQueryable<user_history> All()
		{
			var repository = CommonSettings.DbRepository;
			var list = repository.All<user_history>();
			return list;
		}
		public static IQueryable<user_history> AllUserHistory(DateTimeOffset startDate, user currentUser)
		{
			var list = All().Where(a => a.current_datetime >= startDate && a.current_user == currentUser).OrderByDescending(a => a.current_datetime);
			return list;
		}
	}
}
