/*
 * Rounds a time span up to the next quarter hour, and converts a work duration into a count of
 * work units with any remainder rounded up. The second RoundedTime overload only wraps its seconds
 * into a TimeSpan.
 */
using System;
using Calnotor.Common;

namespace DorveRio.Ui.Pages
{
    public static class RoundetWorkTime
    {
        /// <summary>
        /// Only the Minutes part picks the case, so 1:20:30 becomes 1:30:00 and its FullSeconds is
        /// returned as an int. Minutes of exactly 0, 15, 30 or 45 match no branch, so the span is
        /// kept as is, seconds included.
        /// </summary>
        public static int RoundedTime(TimeSpan time)
        {
            int iMinute = time.Minutes;
            TimeSpan tsRoundedTime = time;
            if( iMinute > 45 )
            {
                tsRoundedTime = new TimeSpan(time.Hours + 1, 0, 0);
            }
            else if( iMinute > 30 && iMinute < 45 )
            {
                tsRoundedTime = new TimeSpan(time.Hours, 45, 0);
            }
            else if ( iMinute > 15 && iMinute < 30 )
            {
                tsRoundedTime = new TimeSpan(time.Hours, 30, 0);
            }
            else if( iMinute > 0 && iMinute < 15 )
            {
                tsRoundedTime = new TimeSpan(time.Hours, 15, 0);
            }
            return( ( int )tsRoundedTime.FullSeconds( ) );
        }

        public static int RoundedTime( double seconds )
        {
            return( RoundedTime( TimeSpan.FromSeconds( seconds ) ) );
        }

        /// <summary>
        /// This is ceiling division: 2700 / 900 gives 3 and 2701 / 900 gives 4. A zero unit returns
        /// null instead of dividing.
        /// </summary>
        public static int? GetWorkValueFromWorkDuration( int workTimeValueUnit, int workDuration )
        {
            int? result = null;
            if( workTimeValueUnit != 0 )
            {
                result = workDuration / workTimeValueUnit;
                if( ( workDuration % workTimeValueUnit ) != 0 )
                    result += 1;
            }
            return( result );
        }

        public static string GetWorkValueFromDuration( int workValueTimeUnit, int workDuration )
        {
            int? workValue = GetWorkValueFromWorkDuration( workValueTimeUnit, workDuration );
            // A null work value gives an empty string. The unit is shown in minutes, so unit 900
            // reads like "3 AW a 15 min".
            return( ( workValue.HasValue ) ? $"{workValue} AW a {workValueTimeUnit / 60} min" : "" );
        }
    }
}
