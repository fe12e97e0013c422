using Realms;
using System;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using DorveRio.BaseObjects.Base;

namespace DorveRio.Do
{
    /// <summary>
    /// Assigns a scheduler resource to a task, as owner or delegate.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class scheduler_task2resource : RealmObject, IPublicTable, ITableWithID, ITableObject
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        public scheduler_task scheduler_task_id { get; set; }

        public scheduler_resource scheduler_resource_id { get; set; }

        /// <summary>
        /// Stored as its enum name in kind_helper.
        /// </summary>
        [Ignored]
        public SchedulerTaskResourceKind kind
        {
            get
            {
                Types.TryEnumParseName(kind_helper, true, out SchedulerTaskResourceKind retval);
                return retval;
            }
            set
            {
                kind_helper = value.ToString();
            }
        }

        public string kind_helper { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
