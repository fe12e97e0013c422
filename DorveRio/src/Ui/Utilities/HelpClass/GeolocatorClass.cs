using System.Threading.Tasks;
using Calnotor.TableObjects;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

using DorveRio.Common;
using DorveRio.Repositories;
using System;
using DorveRio.Do;

namespace DorveRio.Ui.Utilities.HelpClass
{
	/// <summary>
	/// GeolocatorClass
	/// </summary>
	public static class GeolocatorClass
	{
		/// <summary>
		/// Hases the geo location permission.
		/// </summary>
		/// <returns><c>true</c> if permission exist, <c>false</c> otherwise.</returns>
		public async static Task<bool> HasGeoLocationPermission()
		{
			PermissionStatus currentpermission = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

			// The user is asked only when the permission is not already granted; a granted status
			// returns true at once.
			if (currentpermission != PermissionStatus.Granted)
			{
				var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
				//Best practice to always check that the key exists
				if (!results.ContainsKey(Permission.Location))
				{
					// A result dictionary without the Location key is treated as a refusal and
					// written to the error journal.
					SaveErrorJournal.SaveError("Fehler in HasGeoLocationPermission. No Permission");
					return false;
				}
				// Any status other than Denied, for example Unknown or Restricted, counts as
				// permission.
				return !results.ContainsValue(PermissionStatus.Denied);
			}
			return true;
		}

		/// <summary>
		/// Checks the location permission before listening.
		/// </summary>
		public static async void GPSStartListening()
		{
			// The result is discarded, so this only triggers the permission prompt and starts no
			// listening.
			await HasGeoLocationPermission();
		}

		/// <summary>
		/// Deletes the data from GPS after the transmission to server.
		/// </summary>
		public static void DeleteSyncGPSData()
		{
			// DateTime.Now is the cut-off given to the repository for selecting records that have
			// already been synced.
			var userDeviceGpsList = UserDeviceGpsRepository.GetSyncUserDeviceGps(DateTime.Now);
			// All deletions share one write transaction, so they are committed together. If an
			// exception occurs before Commit, nothing is committed.
			using (ITableTransaction transaction = CommonSettings.DbRepository.BeginWrite())
			{
				foreach (user_device_gps item in userDeviceGpsList)
				{
					CommonSettings.DbRepository.Remove(item);
				}
				transaction.Commit();
			}
		}
	}
}
