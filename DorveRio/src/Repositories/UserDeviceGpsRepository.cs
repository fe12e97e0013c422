/*
 * Queries user_device_gps rows from CommonSettings.DbRepository: rows with id 0 go to push sync,
 * and the two date queries return points newest first.
 */
using System;
using System.Linq;
using DorveRio.Do;
using Calnotor.ERP.Shared;
using DorveRio.Common;
using DorveRio.Repository;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class UserDeviceGpsRepository
    {
		public static IQueryable<user_device_gps> All()
		{
			var repository = CommonSettings.DbRepository;
			var list = repository.All<user_device_gps>();
			return list;
		}

		public static IQueryable<user_device_gps> ObjectsToPushSync()
		{
			return All().Where(t => t.id == 0);
		}

		public static IQueryable<user_device_gps> GetUserDeviceGps(DateTime date)
		{
			return All().Where(g => g.gps_timestamp >= date).OrderByDescending(g => g.gps_timestamp);
		}

		public static IQueryable<user_device_gps> GetSyncUserDeviceGps(DateTime date)
		{
			// Returns only points at or before the date that have a positive id, while
			// GetUserDeviceGps takes points at or after the date whatever their id.
			return All().Where(g => g.gps_timestamp <= date && g.id > 0).OrderByDescending(g => g.gps_timestamp);
		}
	}
}
