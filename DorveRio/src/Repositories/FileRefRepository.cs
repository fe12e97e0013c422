/*
 * Queries live file references, ordered by create_date, that tie stored files to incidents through
 * ref_table and ref_id, and answers name searches, counts and type checks on them. Most lookups
 * start from GetAllIncidentFile or All, so soft-deleted references stay out and creation order
 * carries through. FindFileRefByFileName resolves the file through FileRepository first and then
 * finds its reference. DeleteDocFromDeletedObject goes the other way, reading soft-deleted
 * references directly to clear their files from device storage.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;
using Xamarin.Forms;
using Calnotor.TableObjects;

namespace DorveRio.Repositories
{
    public static class FileRefRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<file_ref> All()
        {
            // The create_date ordering makes every first-match lookup below return the oldest
            // matching reference.
            return
                CommonSettings.DbRepository
                .All<file_ref>()
                .Where(a => a.delete_journal_id == null)
                    .OrderBy(c => c.create_date);
        }

        public static IQueryable<file_ref> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public static IQueryable<file_ref> Search(c_incident cIncidentObj, string searchContext)
        {
            var sQueryObject = GetAllIncidentFile(cIncidentObj);
            // A null or empty search text returns all of the incident's references unchanged.
            if (!string.IsNullOrEmpty(searchContext))
            {
                var wordsArray = HelperClass.GetSplitWord(searchContext, true);
                // Each word adds another in-memory filter, so a reference is kept only if its file
                // name contains every word, ignoring case, and references without a file are
                // dropped; with the words pump and report, Pump_Report.pdf matches and Pump.pdf
                // does not.
                var result = sQueryObject.AsEnumerable();
                foreach (var word in wordsArray)
                {
                    result = result.Where(o => o.file_id != null && o.file_id.name.Contains(word, System.StringComparison.OrdinalIgnoreCase));
                }
                // AsQueryable only wraps the in-memory result, so filters callers add later also
                // run in memory.
                sQueryObject = result.AsQueryable();
            }

            return sQueryObject;
        }

        public static file_ref GetFileRefObject(file fileObj)
        {
            return All().FirstOrDefault(a => a.file_id == fileObj);
        }

        public static file_ref FindFileRefById(long objId)
        {
            return All().FirstOrDefault(a => a.id == objId);
        }

        public static file_ref FindFileRefByFileName(string fileName)
        {
            // The lookup goes by the file's filename field, not its name, and yields null when no
            // live file has it.
            var fileObject = FileRepository.FindFileByFileName(fileName);
            if (fileObject != null)
            {
                return All().FirstOrDefault(a => a.file_id == fileObject);
            }

            return null;
        }

        public static IQueryable<file_ref> GetAllIncidentFile(c_incident incidenObj)
        {
            // A reference counts as an incident file only when ref_table is the literal c_incident
            // and ref_id points at this incident.
            return All().Where(a => a.ref_table == "c_incident" && a.ref_id == incidenObj);
        }

        public static file_ref GetFileRefFromCIncident(c_incident incidenObj, string fileName)
        {
            // Only references with a file and an id still 0 are considered; the oldest whose
            // file_id_name equals fileName is returned, else null.
            var deviceObjectsList = GetAllIncidentFile(incidenObj).Where(a => a.file_id != null && a.id == 0);
            foreach (var fileObj in deviceObjectsList)
            {
                if (fileObj.file_id_name == fileName)
                {
                    return fileObj;
                }
            }

            return null;
        }
        public static file GetFileFromCIncidentFileRef(c_incident incidenObj, string fileName)
        {
            // Unlike the method above, references of any id are checked, and the file itself is
            // returned rather than its reference.
            var deviceObjectsList = GetAllIncidentFile(incidenObj).Where(a => a.file_id != null);
            foreach (var fileObj in deviceObjectsList)
            {
                if (fileObj.file_id_name == fileName)
                {
                    return fileObj.file_id;
                }
            }

            return null;
        }

        public static int GetIncidentFileCount(c_incident incidenObj)
        {
            return GetAllIncidentFile(incidenObj).Count();
        }
        /// <summary>
        /// Counts live references with no ref_id, which FileRepository uses when numbering photos
        /// not tied to an incident.
        /// </summary>
        public static int GetIncidentFileCount()
        {
            return All().Where(a => a.ref_id == null).Count();
        }

        public static bool IsImage(file_ref fileObj)
        {
            // The extension is lowercased, so Photo.JPG gives .jpg and passes, while a name
            // without an extension gives an empty string and fails; file_id must be set, or
            // reading its name throws.
            string extension = System.IO.Path.GetExtension(fileObj.file_id.name).ToLower();
            if (extension == ".jpg" || extension == ".jpeg" || extension == ".png" || extension == ".gif" || extension == ".bmp")
            {
                return true;
            }

            return false;
        }

        public static bool IsPdf(file_ref fileObj)
        {
            // Uses the same lowercasing as IsImage, so Report.PDF counts as a PDF.
            string extension = System.IO.Path.GetExtension(fileObj.file_id.name).ToLower();
            if (extension == ".pdf")
            {
                return true;
            }

            return false;
        }

        public static List<file_ref> GetIncidentImageFile(c_incident incidenObj)
        {
            var imageList = new List<file_ref>();
            // Extension checks run in memory over the incident's references and keep their
            // create_date order; each reference needs a file, since IsImage reads file_id.name.
            var fileRefObjs = GetAllIncidentFile(incidenObj);
            foreach (var fileObj in fileRefObjs)
            {
                if (IsImage(fileObj))
                    imageList.Add(fileObj);
            }

            return imageList;
        }
        public static void DeleteDocFromDeletedObject()
        {
            // Reads the repository directly instead of through All, so only soft-deleted
            // references are visited.
            var deletedFileRef = CommonSettings.DbRepository.All<file_ref>().Where(a => a.delete_journal_id != null);
            foreach(var volatileFile in deletedFileRef)
            {
                var filePath = volatileFile.file_id_full_filename;
                // References with no path are skipped, and a file is deleted only when the native
                // layer reports it present; the reference records themselves stay in place.
                if(!string.IsNullOrEmpty(filePath))
                if(DependencyService.Get<INativeFunctions>().FileExists(filePath))
                    {
                        DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(filePath, false);
                    }
            }
        }
        #endregion Query
    }
}
