using Calnotor.TableObjects;
using Realms;
using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    /// <summary>
    /// The time consumption of creating an article.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class time_article : RealmObject, ICompanyTable
    {
        /// <summary>
        /// A unique ELO ID for this object - this is the ID of the server copy
        /// and differs from the primary key.
        /// </summary>
        [Indexed]
        public long id { get; set; }

        /// <summary>
        /// A unique global ID for this object.
        /// </summary>
        [Indexed]
        public string uid { get; set; }

        /// <summary>
        /// The company this time consumption belongs to.
        /// </summary>
        public company company_id { get; set; }

        /// <summary>
        /// The article of the time consumption.
        /// </summary>
        public article article_id { get; set; }

        /// <summary>
        /// The time consumption type of the time consumption.
        /// </summary>
        public time_type time_type_id { get; set; }

        /// <summary>
        /// The employee who used the time consumption.
        /// </summary>
        public employee employee_id { get; set; }

        #region Table Helpers

        /// <summary>
        /// Ignored keeps this repository reference out of the Realm schema, so it lives only on the
        /// in-memory object and must be set again by code within this assembly for each instance
        /// read from the database.
        /// </summary>
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        /// <summary>
        /// Specifies whether the record has been deleted.
        /// </summary>
        public delete_journal delete_journal_id { get; set; }

        #endregion

    }
}
