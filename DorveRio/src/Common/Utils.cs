/*
 * Static helpers that format times and text, parse numbers, round values and do week math. Others
 * move picture bytes between streams, Image controls and the document folder, and one prunes old
 * database data. File helpers join names with CommonSettings.TELRIRIXMobilDocPath and pass the
 * work to the platform INativeFunctions service. The parsers return a caller-given default for
 * text they cannot read.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using System.IO;
using DorveRio.Do;
using System.Resources;
using System.Collections.Generic;
using DorveRio.Repositories;
using Realms;
using System.Collections.ObjectModel;
using System.Globalization;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using HtmlAgilityPack;


    #region utils

    public static class Utils
    {
        #region Formating

        public static string FormatSeconds(int seconds)
        {
            return TimeSpan.FromSeconds(seconds).Format();
        }
        public static string FullFormatSeconds(int seconds)
        {
            return TimeSpan.FromSeconds(seconds).FullFormat();
        }
        #endregion

        /// <summary>
        /// Extension on bool that picks one of two translation keys; true.MergeBoolean(A, B)
        /// returns the translation of A.
        /// </summary>
        public static string MergeBoolean(this bool value, TranslationType true_value, TranslationType false_value)
        {
            if (value)
                return TranslationManager.GetTranslation(true_value);
            else
                return TranslationManager.GetTranslation(false_value);
        }

        /// <summary>
        /// The separator is dropped whenever either side is null or whitespace. Example: ("a", " -
        /// ", "b") gives "a - b", and ("  ", " - ", "b") gives "b". When both sides are blank,
        /// rightText is returned as it stands.
        /// </summary>
        public static string MergeText(string leftText, string separatorText, string rightText)
        {
            if (String.IsNullOrWhiteSpace(leftText))
                return rightText;
            if (String.IsNullOrWhiteSpace(rightText))
                return leftText;
            return leftText + separatorText + rightText;
        }

        /// <summary>
        /// With the default of 70, a 100-character text becomes its first 67 characters, trimmed,
        /// plus "...". Shorter texts pass through unchanged. For a text longer than lengh, lengh
        /// must be at least 3, or Substring throws.
        /// </summary>
        public static string TrimText(string text, int lengh = 70)
        {
            if (String.IsNullOrEmpty(text))
                return text;
            if (text.Length <= lengh)
                return text;
            return text.Substring(0, lengh - 3).Trim() + "...";
        }

        /// <summary>
        /// CopyTo reads from the stream's current position to its end. The stream itself is not
        /// disposed here.
        /// </summary>
        public static byte[] MergeStreamToByteArray(Stream stream)
        {
            if (stream == null)
                return null;
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A null array yields the camera placeholder image. Otherwise the factory builds a new
        /// MemoryStream over the same array on each call, so the source can be read more than once.
        /// </summary>
        public static Image MergeByteArrayToImage(this byte[] array)
        {
            if (array == null)
                return new Image() { Source = ImageSource.FromFile(Images.CameraButtonImage) };
            return new Image() { Source = ImageSource.FromStream(() => { return new MemoryStream(array); }) };
        }

        /// <summary>
        /// imgFileName is relative to the document folder, and the platform service reads the
        /// combined path.
        /// </summary>
        public static byte[] MergeAnnexImageToByteArray(string imgFileName)
        {
            string file = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, imgFileName);
            return DependencyService.Get<INativeFunctions>().GetFileDataToByte(file);
        }
        /// <summary>
        /// Returns false without calling the platform when the name is null or empty or the array
        /// is null. Otherwise it returns the platform call's result.
        /// </summary>
        public static bool SaveByteArrayToAnnex(string imgFileName, byte[] array)
        {
            if (String.IsNullOrEmpty(imgFileName) || array == null)
                return false;
            string file = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, imgFileName);
            return DependencyService.Get<INativeFunctions>().SaveFileDataToAnnex(file, array);
        }
        /// <summary>
        /// Finds the file row by id and asks the platform to delete its document file. Returns true
        /// once that call is made, and false when the row or its filename is missing.
        /// </summary>
        public static bool DeleteAnnexBySync(long objId)
        {
            file f = FileRepository.FindFileById(objId);
            if (f != null && !String.IsNullOrEmpty(f.filename))
            {
                string filename = Path.Combine(CommonSettings.TELRIRIXMobilDocPath, f.filename);
                DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(filename, false);
                return true;
            }
            return false;

        }

        /// <summary>
        /// Each character invalid in file names on the platform becomes an underscore; e.g. "a/b"
        /// becomes "a_b" where '/' is invalid. The IndexOfAny check skips the loop when nothing
        /// needs replacing.
        /// </summary>
        public static string GetValidFileName(string fileName)
        {
            if (!String.IsNullOrEmpty(fileName) && fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
            {
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    fileName = fileName.Replace(c, '_');
                }
            }
            return fileName;
        }


        #region Notifications

        public static void ShowNotificationMessage(string title, string body, int id = 0)
        {
        }
        public static void HideNotificationMessage(int id)
        {
        }

        #endregion


        /// <summary>
        /// Both '.' and ',' are first turned into the current culture's decimal separator, so "1,5"
        /// and "1.5" both read as 1.5. A text holding both, such as "1.000,5", ends up with two
        /// separators and yields defaultValue. A null text throws at Replace.
        /// </summary>
        public static double ParseDoubleString(string text, double defaultValue = 0)
        {
            var decsep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (decsep != ".")
                text = text.Replace(".", decsep);
            if (decsep != ",")
                text = text.Replace(",", decsep);

            double res;
            if (Double.TryParse(text, out res))
                return res;
            return defaultValue;
        }
        /// <summary>
        /// A parsed 0 counts like a failure, so ParseIntString("0", 5) returns 5, just as
        /// unparsable text does.
        /// </summary>
        public static int ParseIntString(string text, int defaultValue = 0)
        {
            int res = 0;
            Int32.TryParse(text, out res);
            if (res == 0)
                return defaultValue;
            return res;
        }
        /// <summary>
        /// Math.Round rounds midpoints to even by default, so 0.125 to 2 digits gives 0.12.
        /// </summary>
        public static double TELRIRIXRound(double value, int digit)
        {
            return Math.Round(value, digit);
        }

        /// <summary>
        /// Midpoints go to the even integer: 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static double TELRIRIXRound(double value)
        {
            return Math.Round(value);
        }

        public static double TELRIRIXRound2(double value)
        {
            return Math.Round(value, 2);
        }
        public static double TELRIRIXRound4(double value)
        {
            return Math.Round(value, 4);

        }

        /// <summary>
        /// diff counts the days back to startOfWeek, and the +7 keeps it non-negative before % 7.
        /// Example: for a Sunday with a Monday start, (7 + (0 - 1)) % 7 = 6, so the result is six
        /// days earlier. The time of day is kept.
        /// </summary>
        public static DateTime FirstDayOfWeekOfDay(DateTime day, DayOfWeek startOfWeek = DayOfWeek.Monday)
        {
            DateTime self = day;
            int diff = (7 + (self.DayOfWeek - startOfWeek)) % 7;
            return self.AddDays(-1 * diff);

        }

        /// <summary>
        /// Never exits without deleting anything. OneMonth and TwelveMonth set their own cutoffs,
        /// and any other setting keeps the six-month default set before the switch.
        /// </summary>
        public static void ClearOldDBData()
        {
            if (DeviceConfig.DeleteDatabaseTrash == DeleteDatabaseTrashConfigurationType.Never)
                return;
            DateTime clear_date = DateTime.Now.AddMonths(-6);
            switch (DeviceConfig.DeleteDatabaseTrash)
            {
                case DeleteDatabaseTrashConfigurationType.OneMonth:
                    clear_date = DateTime.Now.AddMonths(-1);
                    break;
                case DeleteDatabaseTrashConfigurationType.TwelveMonth:
                    clear_date = DateTime.Now.AddMonths(-12);
                    break;
            }

            ClearDBData.ClearDBOldData(clear_date);
        }

        /// <summary>
        /// The constructor copies the sequence, so later changes to the source are not reflected in
        /// the collection.
        /// </summary>
        public static ObservableCollection<T> GetObservableCollection<T>(IEnumerable<T> enumeration)
        {
            return new ObservableCollection<T>(enumeration);
        }
    }
    #endregion

}
