/*
 * Queries live stored files by id, name or filename, builds unused photo names for an incident and
 * runs word searches over file names. GetFotoValidFileName counts references through
 * FileRefRepository to choose a starting number, then checks this repository for collisions.
 */
using System.Linq;
using Realms;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Utilities.HelpClass;

namespace DorveRio.Repositories
{
    public static class FileRepository
    {
        #region Query
        /// <summary>
        /// All objects
        /// </summary>
        /// <returns>The all.</returns>
        public static IQueryable<file> All()
        {
            return
                CommonSettings.DbRepository
                .All<file>()
                .Where(a => a.delete_journal_id == null);
        }

        public static IQueryable<file> ObjectsToPushSync()
        {
            return All().Where(a => a.id == 0);
        }

        public static file FindFileById(long objId)
        {
            return All().FirstOrDefault(a => a.id == objId);
        }
        public static int FindFileByNameCount(string fileName)
        {
            return All().Where(a => a.name == fileName).Count();
        }

        public static file FindFileByName(string fileName)
        {
            return All().FirstOrDefault(a => a.name == fileName);
        }

        public static file FindFileByFileName(string fileName)
        {
            return All().FirstOrDefault(a => a.filename == fileName);
        }

        /// <summary>
        /// Starts at the incident's reference count plus one, or the count of unlinked references
        /// plus one when incidentObj is null, and increments until no live file of type_helper File
        /// has the name. With base Foto and two incident files, Foto-3.png is tried first and, if
        /// taken, Foto-4.png; the result then passes through Utils.GetValidFileName.
        /// </summary>
        public static string GetFotoValidFileName(c_incident incidentObj, string baseFileName, string extension = ".png")
        {
            var fileCount = 0;
            if (incidentObj == null)
            {
                fileCount = FileRefRepository.GetIncidentFileCount() + 1;
            } else
            {
               fileCount = FileRefRepository.GetIncidentFileCount(incidentObj) + 1;
            }
            var fileName = baseFileName + "-" + fileCount + extension;
            var type = "File";
            var imageObject = All().FirstOrDefault(a => a.name == fileName && a.type_helper == type);

            while (imageObject != null)
            {
                fileCount++;
                fileName = baseFileName + "-" + fileCount + extension;
                imageObject = All().FirstOrDefault(a => a.name == fileName && a.type_helper == type);
            }

            return Utils.GetValidFileName(fileName);
        }

        public static IQueryable<file> Search(SearchContext context)
        {
            var fotosQuery = All();
            if (!string.IsNullOrEmpty(context?.SearchText))
            {
                var words = HelperClass.GetSplitWord(context.SearchText, true);

                // Each word adds another Where to the query, so a file is kept only when its name
                // contains every word, ignoring case; a null context or empty text returns all
                // live files.
                foreach (var word in words)
                {
                    System.Linq.Expressions.Expression<System.Func<file, bool>> pred =
                        o => o.name.Contains(word, System.StringComparison.OrdinalIgnoreCase);
                    fotosQuery = fotosQuery.Where(pred);
                }
            }


            return fotosQuery;
        }
        public static string GetObjectValue(object objectInfo)
        {
            var valueName = "";
            // The argument must be a file: any other type throws InvalidCastException, and null
            // throws NullReferenceException when name is read.
            valueName = ((file)objectInfo).name;

            return valueName;
        }


        #endregion Query
    }
}
