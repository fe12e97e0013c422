/*
 * Realm-persisted row recording a quantity of an article under a time_flow, linked to a company,
 * its creator user and a delete_journal, with creation and app-modified timestamps; Repository is
 * marked [Ignored], so Realm does not store it.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using Calnotor.TableObjects;
using System;

namespace DorveRio.Do
{
    public class time_flow_set : RealmObject, ICompanyTable
    {
        [Ignored]
        public ITableRepository Repository { get; internal set; }

        [Indexed]
        public long id { get; set; }

        [Indexed]
        public string uid { get; set; }

        public company company_id { get; set; }

        public article article_id { get; set; }

        public double? quantity { get; set; }

        public time_flow time_flow_id { get; set; }

        public DateTimeOffset create_date { get; set; }

        public user creator_user_id { get; set; }

        public DateTimeOffset app_modified_date { get; set; }

        public delete_journal delete_journal_id { get; set; }
    }
}
