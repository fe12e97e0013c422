using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using DorveRio.Common;
using Xamarin.Essentials;
using Calnotor.ERP.Shared;

namespace DorveRio.GPS
{
    /// <summary>
    /// Loop on a worker task that saves a GPS point while the time of day is between the start and
    /// end times.
    /// </summary>
    internal class GPSBackgroundThread
    {
        CancellationTokenSource m_Cancel;
        Task m_Task;

        private readonly long m_UserId;
        TimeSpan m_TrackingInterval;
        TimeSpan m_TrackingStartTime;
        TimeSpan m_TrackingEndTime;

        public GPSBackgroundThread(long userId, TimeSpan trackingInterval, TimeSpan startTime, TimeSpan endTime)
        {
            // Both constructors reject an interval shorter than MinTrackingInterval (1 minute);
            // only this one also checks the user id.
            if (userId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(userId));
            }
            if (trackingInterval < GPSBackgroundTracking.MinTrackingInterval)
            {
                throw new ArgumentOutOfRangeException(nameof(trackingInterval));
            }

            m_UserId = userId;
            m_TrackingInterval = trackingInterval;
            m_TrackingStartTime = startTime;
            m_TrackingEndTime = endTime;
        }

        public GPSBackgroundThread(TimeSpan trackingInterval, TimeSpan startTime, TimeSpan endTime)
        {
            if (trackingInterval < GPSBackgroundTracking.MinTrackingInterval)
            {
                throw new ArgumentOutOfRangeException(nameof(trackingInterval));
            }

            m_TrackingInterval = trackingInterval;
            m_TrackingStartTime = startTime;
            m_TrackingEndTime = endTime;
        }

        public void Start()
        {
            // Calling Start again while a task already exists does nothing.
            if (m_Task != null)
                return;
            m_Cancel = new CancellationTokenSource();
            m_Task = Task.Run(Execute);
        }

        public void Stop()
        {
            if (m_Task == null)
                return;

            // Only signals the token and does not wait, so the old loop can still be running when
            // Start makes a new one.
            m_Cancel.Cancel();

            m_Cancel = null;
            m_Task = null;
        }

        /// <summary>
        /// The window is inclusive and assumes start is not later than end; with a start of 22:00
        /// and an end of 06:00 it would count every time of day as off time.
        /// </summary>
        public Boolean IsOffTime()
        {
            if (DateTime.Now.TimeOfDay > m_TrackingEndTime || DateTime.Now.TimeOfDay < m_TrackingStartTime)
                return true;

            return false;
        }

        private async void Execute()
        {
            if (m_Cancel.IsCancellationRequested)
                return;

            CancellationToken cancel_token = m_Cancel.Token;

            // Blocks this worker until the first fix arrives or fails; a failed fix leaves
            // last_location null.
            Location last_location = GPSTracking.SaveLocation(GpsEventType.Started, cancel_token);

            Stopwatch last_location_watch = Stopwatch.StartNew();

            // Checks roughly every 5 s and ends as soon as the token is cancelled.
            while (!cancel_token.WaitHandle.WaitOne(5000))
            {
                if (!IsOffTime())
                {
                    Location location = await GPSTracking.GetLocationAsync(cancel_token);

                    // With no fix or no reference point yet, a new fix becomes the reference
                    // without being saved.
                    if (location == null || last_location == null)
                    {
                        location = await GPSTracking.GetLocationAsync(cancel_token);
                        last_location = location;
                        last_location_watch.Restart();
                    }
                    else if (last_location != null && location.Timestamp > last_location.Timestamp)
                    {
                        // 120 * 1 ms is 0.12 s, so after the 5 s wait this time check is in
                        // practice always passed.
                        if (last_location_watch.ElapsedMilliseconds > 120 * 1)
                        {
                            //distance since last_location has to be more then 30m
                            location = await GPSTracking.GetLocationAsync(cancel_token);
                            // 0.03 km is 30 m; Abs keeps the test correct whatever sign the
                            // distance has.
                            if (location != null && Math.Abs(Location.CalculateDistance(last_location, location, DistanceUnits.Kilometers)) > 0.03)
                            {
                                GPSTracking.SaveLocation(GpsEventType.Update, location);

                                last_location = location;
                                last_location_watch.Restart();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Haversine distance on a sphere with a radius of 6371 km; one degree of latitude gives
        /// about 111.2 km.
        /// </summary>
        static double CoordinatesToKilometers(double lat1, double lon1, double lat2, double lon2)
        {
            if ((lat1 == lat2) && (lon1 == lon2))
            {
                return 0;
            }
            double rLAT1 = DegreesToRadians(lat2 - lat1);
            double rLNG1 = DegreesToRadians(lon2 - lon1);
            lat1 = DegreesToRadians(lat1);
            lat2 = DegreesToRadians(lat2);

            double a1 = Math.Sin(rLAT1 / 2.0) * Math.Sin(rLAT1 / 2.0);
            double a2 = Math.Sin(rLNG1 / 2.0) * Math.Sin(rLNG1 / 2.0) * Math.Cos(lat1) * Math.Cos(lat2);
            double a = a1 + a2;
            double c = 2 * Math.Asin(Math.Sqrt(a));
            return (6371 * c);
        }

        static double DegreesToRadians(double degrees)
        {
            return degrees * (Math.PI / 180.0);
        }
    }
}
