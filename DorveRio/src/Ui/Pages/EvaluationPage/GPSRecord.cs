/*
 * Holds one GPS reading with text coordinates, an event name and a timestamp, plus a local-time
 * display string for that timestamp.
 */
using System;
using DorveRio.Common;

namespace DorveRio.Ui.Pages.EvaluationPage
{
    public class GPSRecord
    {
        public string Event { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public DateTimeOffset TimeStamp { get; set; }

        public string TimeStampString
        {
            // This is converted on every read, so the device's current time zone applies each
            // time.
            get { return TimeStamp.ToLocalTime().ToSimpleDateTimeFormat(); }
        }
    }
}
