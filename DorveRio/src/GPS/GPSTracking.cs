using System;
using System.Linq;
using System.Threading;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Repository;
using Xamarin.Essentials;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.GPS
{
    /// <summary>
    /// Reads positions through Xamarin.Essentials and stores them as user_device_gps rows.
    /// </summary>
    public static class GPSTracking
    {
        public static async void SaveLocationAsync_old(GpsEventType eventType)
        {
            var location = await GetLocationAsync(CancellationToken.None);

            SaveLocation(CommonSettings.DbRepository, eventType, DeviceConfig.LastLoggedUser, location);
        }

        /// <summary>
        /// async void: the caller cannot await it or catch its errors; it does nothing while GPS
        /// mode is Disabled.
        /// </summary>
        public static async void SaveLocationAsync(GpsEventType eventType)
        {
            if (DeviceConfig.GpsActivMode == GpsActiveType.Disabled)
                return;

            var location = await GetOptionLocationAsync(CancellationToken.None);
            if (location != null)
            {
                SaveLocation(eventType, location);
            }
        }

        public static Location SaveLocation(RealmTableRepository repository, GpsEventType eventType, user userObj, CancellationToken cancelToken)
        {
            // Waits on .Result and blocks the calling thread for up to the 5 s fix timeout; this
            // can deadlock if it is called from the UI thread.
            Location location = GetLocationAsync(cancelToken).Result;

            if (location != null)
            {
                SaveLocation(repository, eventType, userObj, location);
            }

            return location;
        }

        public static void SaveLocation(RealmTableRepository repository, GpsEventType eventType, user userObj, Location location)
        {
            // Errors are written to the error journal and not thrown again, so a failed save does
            // not stop the caller.
            try
            {
                using (ITableTransaction transaction = repository.BeginWrite())
                {
                    // Missing altitude, accuracy or speed are stored as 0.
                    var userDeviceGps = new user_device_gps
                    {
                        event_type = eventType,
                        gps_timestamp = location.Timestamp,
                        latitude = location.Latitude,
                        longitude = location.Longitude,
                        altitude = location.Altitude.GetValueOrDefault(),
                        accuracy = location.Accuracy.GetValueOrDefault(),
                        speed = location.Speed.GetValueOrDefault(),
                    };

                    repository.SaveObj(userDeviceGps);

                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                SaveErrorJournal.SaveError("Fehler in SavePosition\n" + e.Message);
            }
        }

        public static Location SaveLocation(GpsEventType eventType, CancellationToken cancelToken)
        {
            Location location = GetLocationAsync(cancelToken).Result;

            if (location != null)
            {
                SaveLocation(eventType, location);
            }

            return location;
        }

        /// <summary>
        /// A null location is skipped so callers can pass a failed fix straight in.
        /// </summary>
        public static void SaveLocation(GpsEventType eventType, Location location)
        {
            if (location == null)
                return;

            try
            {
                RealmTableRepository repository = CommonSettings.DbRepository;
                using (ITableTransaction transaction = repository.BeginWrite())
                {
                    var userDeviceGps = new user_device_gps
                    {
                        event_type = eventType,
                        gps_timestamp = location.Timestamp,
                        latitude = location.Latitude,
                        longitude = location.Longitude,
                        altitude = location.Altitude.GetValueOrDefault(),
                        accuracy = location.Accuracy.GetValueOrDefault(),
                        speed = location.Speed.GetValueOrDefault(),
                    };

                    repository.SaveObj(userDeviceGps);

                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                SaveErrorJournal.SaveError("Fehler in SavePosition\n" + e.Message);
            }
        }

        /// <summary>
        /// Deletes the rows that UserDeviceGpsRepository returns for the current time, all in one
        /// transaction.
        /// </summary>
        static public void DeleteSyncGPSData()
        {
            IQueryable<user_device_gps> userDeviceGpsList = UserDeviceGpsRepository.GetSyncUserDeviceGps(DateTime.Now);

            using (ITableTransaction trans = CommonSettings.DbRepository.BeginWrite())
            {
                foreach (user_device_gps userDeviceGps in userDeviceGpsList)
                {
                    CommonSettings.DbRepository.Remove(userDeviceGps);
                }
                trans.Commit();

            }
        }

        public static async System.Threading.Tasks.Task<Location> GetLocationAsync(CancellationToken cancelToken)
        {
            // Asks for the best accuracy with a 5 s timeout.
            GeolocationRequest geolocationRequest = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(5));
            Location location = null;

            try
            {
                // Every failure, including no permission, GPS turned off and cancellation, ends up
                // as null, so callers only need to check for null.
                location = await Geolocation.GetLocationAsync(geolocationRequest, cancelToken);
            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (FeatureNotEnabledException)
            {
            }
            catch (PermissionException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }

            return location;
        }

        public static async System.Threading.Tasks.Task<Location> GetOptionLocationAsync(CancellationToken cancelToken)
        {
            GeolocationRequest geolocationRequest = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(5));
            Location location = null;

            try
            {
                location = await Geolocation.GetLocationAsync(geolocationRequest, cancelToken);
            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (FeatureNotEnabledException)
            {
            }
            catch (PermissionException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }

            return location;
        }
    }
}
