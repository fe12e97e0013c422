/*
 * Holds the schema migration steps that Realm runs through RealmMigration when an existing
 * database file has a lower schema version than the repository configures. Each block is guarded
 * by oldSchemaVersion < N, so every block above the stored version runs, in order: a file at 39
 * runs the blocks for 40, 41, 43 and 45. Most steps act on sync_data rows keyed by table name,
 * either removing the row or setting its last_fetch to the minimum value. A few steps touch the
 * migrated objects themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Realms;
using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Repository
{
    class RealmUpdate
    {
        /// <summary>
        /// SingleOrDefault throws when more than one sync_data row carries the name. When no row
        /// has the name, the call does nothing.
        /// </summary>
        private static void UpdateSyncDataTable(Migration migration, string objName)
        {
            var sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == objName);
            if (sync_data != null)
            {
                sync_data.last_fetch = DateTimeOffset.MinValue;
            }
        }

        /// <summary>
        /// pos_type_helper holds a string, so the enum values are compared in their ToString form.
        /// Only positions with id 0 are inspected.
        /// </summary>
        private static void UpdateOSMPosTable(Migration migration)
        {
            var temp_osm_pos_type = BoqPosType.OsmPos.ToString();
            var temp_osm_pause_type = BoqPosType.OsmPause.ToString();
            var osm_pos_list = migration.NewRealm.All<osm_pos>();
            var old_osm_pos_list = migration.OldRealm.All("osm_pos");
            foreach (var osm_pos in osm_pos_list)
            {
                if (osm_pos.id == 0)
                {
                    if (osm_pos.boq_pos_id.pos_type_helper == temp_osm_pos_type)
                    {
                    }
                    if (osm_pos.boq_pos_id.pos_type_helper == temp_osm_pause_type)
                    {
                    }
                }
            }
        }


        /// <summary>
        /// Runs inside the migration transaction that Realm opens, so the writes to NewRealm need
        /// no BeginWrite of their own. An exception here makes opening the Realm fail in the
        /// repository constructor.
        /// </summary>
        public static void RealmMigration(Migration migration, ulong oldSchemaVersion)
        {
            // Removing the row drops its sync state entirely, while the later steps keep the row
            // and only reset last_fetch.
            if (oldSchemaVersion < 2)
            {
                sync_data sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "c_incident");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }
            }

            // Each of the five table names is looked up and removed separately, so a missing row
            // for one name does not affect the others.
            if (oldSchemaVersion < 4)
            {
                var sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "address");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }

                sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "c_order");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }

                sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "c_order_pos");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }

                sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "c_offer");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }

                sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "c_offer_pos");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }
            }

            if (oldSchemaVersion < 6)
            {
                var sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "scheduler_appointment");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }
            }

            // Every existing time_flow gets the external source value. Count is evaluated again on
            // each pass and ElementAt reads by index, which holds because no row is added or
            // removed inside the loop.
            if (oldSchemaVersion < 7)
            {
                var all = migration.NewRealm.All<time_flow>();
                for (var i = 0; i < all.Count(); i++)
                {
                    var item = all.ElementAt(i);

                    item.external_source = ExternalSourceType.TELRIRIX;
                }
            }

            if (oldSchemaVersion < 14)
            {
                var sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "scheduler_appointment");
                if (sync_data != null)
                {
                    migration.NewRealm.Remove(sync_data);
                }
            }

            if (oldSchemaVersion < 15)
            {
                // incomplete data regarding incident on servicecall
                var sync_data = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "c_incident");
                if (sync_data != null)
                {
                    sync_data.last_fetch = DateTimeOffset.MinValue;
                }
            }
            if (oldSchemaVersion < 18)
            {
                UpdateSyncDataTable(migration, "company");
            }
            // The same table can be reset by several blocks, such as c_incident here and in later
            // blocks. Repeating the reset is harmless because it writes the same value.
            if (oldSchemaVersion < 19)
            {
                UpdateSyncDataTable(migration, "time_type");
                UpdateSyncDataTable(migration, "customer");
                UpdateSyncDataTable(migration, "c_incident");
            }
            if (oldSchemaVersion < 20)
            {
                // employee fetch last_fetch (changed query)
                UpdateSyncDataTable(migration, "employee");
                UpdateSyncDataTable(migration, "c_incident");
            }
            if (oldSchemaVersion < 22)
            {

                var new_objs = migration.NewRealm.All<s_order_pos>();
                var old_objs = migration.OldRealm.All("s_order_pos");
                for (var i = 0; i < new_objs.Count(); i++)
                {
                    var item = old_objs.ElementAt(i);

                    var fixed_item = new_objs.ElementAt(i);

                }

            }

            if (oldSchemaVersion < 25)
            {
                UpdateSyncDataTable(migration, "c_order_pos");
                UpdateSyncDataTable(migration, "c_offer_pos");
            }

            if (oldSchemaVersion < 26)
            {
                UpdateSyncDataTable(migration, "file");
            }

            if (oldSchemaVersion < 28)
            {
                UpdateSyncDataTable(migration, "scheduler_appointment");
            }

            if (oldSchemaVersion < 30)
            {
                UpdateSyncDataTable(migration, "article");
            }

            if (oldSchemaVersion < 33)
            {
                UpdateSyncDataTable(migration, "employee_cost");
            }

            if (oldSchemaVersion < 34)
            {
                //Step 5 from realm documentation. Not needed - times/boq will be refreshed by telririx
                //And the old_time data are incompatible with new structure
                var new_objs = migration.NewRealm.All<osm>();
                var old_objs = migration.OldRealm.All("osm");

                for (var i = 0; i < new_objs.Count(); i++)
                {
                    var item = old_objs.ElementAt(i);

                    var fixed_item = new_objs.ElementAt(i);

                }
            }
            if (oldSchemaVersion < 37)
            {
                UpdateSyncDataTable(migration, "catalog");
                UpdateSyncDataTable(migration, "customer");
            }
            if (oldSchemaVersion < 40)
            {
                UpdateSyncDataTable(migration, "c_incident");
                UpdateSyncDataTable(migration, "customer");
            }
            // Besides the sync resets, this block runs UpdateOSMPosTable over the migrated osm_pos
            // objects.
            if (oldSchemaVersion < 41)
            {
                UpdateSyncDataTable(migration, "customer");
                UpdateSyncDataTable(migration, "c_incident");
                UpdateOSMPosTable(migration);
            }
            if (oldSchemaVersion < 43)
            {
                UpdateSyncDataTable(migration, "time_type");
            }
            // Unlike the other steps, this moves company's last_fetch to a fixed point in time
            // rather than the minimum value, and only when the row exists.
            if (oldSchemaVersion < 45)
            {
                var company = migration.NewRealm.All<sync_data>().SingleOrDefault(sd => sd.name == "company");
                if (company != null)
                {
                    company.last_fetch = new DateTimeOffset(new DateTime(2018, 1, 1));
                }
            }
        }
    }
}
