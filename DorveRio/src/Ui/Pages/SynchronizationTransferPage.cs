/*
 * Maps German display names of syncable tables to their data types and builds the lists the
 * synchronization screens work with. TableListHelper holds one static dictionary for tables
 * fetched from the server and one for tables pushed to it. Fetch names are expanded into an
 * ordered type list in which populated tables pull in their dependent tables, and pushed types are
 * turned back into display names. SyncObjectList asks each pushable repository whether it holds
 * unsent objects, returns one SyncListItemModel per such table, and counts them in the shared
 * static OpenSyncCount.
 */
using Acr.UserDialogs;
using DorveRio.Common;
using DorveRio.Sync;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Component;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Pages.TilePage;
using DorveRio.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using DorveRio.Do;
using DorveRio.BaseObjects.Translation;
using Calnotor.ERP.Shared;

namespace DorveRio.Ui.Pages
{
    public static class TableListHelper
    {
        /// <summary>
        /// Fetch tables keyed by display name. The key is what GetTableType looks up, and
        /// GetTableStringList changes this shared dictionary in place.
        /// </summary>
        public static Dictionary<string, Type> FetchTableList = new Dictionary<string, Type>
        {
            { "Adressen", typeof(address) },
            { "Aufgaben", typeof(scheduler_task) },
            { "Artikel, Leistungen, Pauschalen", typeof(article) },
            { "Fehlende Unterschriften Gründe", typeof(signature_failure_reason) },
            { "Lieferant", typeof(supplier) },
            { "Kunden", typeof(customer) },
            { "Lager", typeof(stock) },
            { "Mitarbeiter", typeof(employee) },
            { "Stundenart", typeof(time_type) },
            { "Tätigkeitsschlüssel", typeof(article_work_tag) },
            { "Termine", typeof(scheduler_appointment) },
            { "Überstundentype", typeof(overtime_type) },
            { "Unterlagen", typeof(file) },
            { "Vordefinierte Ausgefühte Arbeiten", typeof(rich_text_template) },
            { "Vorgänge", typeof(c_incident) },
            { "Wartung", typeof(service_object) },
            { "Gebuchte Artikel", typeof(article_account_transfer) }
        };

        /// <summary>
        /// Push tables keyed by display name, read only through GetTableStringName. Several names
        /// also occur in FetchTableList with the same type.
        /// </summary>
        public static Dictionary<string, Type> PushTableList = new Dictionary<string, Type>
        {
            { "Erweiterte Adresse", typeof(address_rel) },
            { "Kontakt(Tel,Mobil,Fax...)", typeof(address_contact) },
            { "Adressen", typeof(address) },
            { "Kunden", typeof(customer) },
            { "Lagerentnahme", typeof(article_booking) },
            { "Aufmaßort", typeof(osm_room) },
            { "Aufmaß", typeof(osm) },
            { "Lager - Inventur", typeof(stocktake) },
            { "Folgeauftrag", typeof(c_order) },
            { "Vorgänge", typeof(c_incident) },
            { "Bestellung", typeof(s_order) },
            { "Zeiterfassung", typeof(time_flow) },
            { "Stundensätze", typeof(employee_cost) },
            { "Termine", typeof(scheduler_appointment) },
            { "Aufgaben", typeof(scheduler_task) },
            { "Unterlagen", typeof(file) }
        };

        /// <summary>
        /// Reverse lookup by value: returns the first key whose type equals value, or an empty
        /// string when no entry has it. Example: typeof(osm) in PushTableList gives the Aufmaß
        /// entry, while typeof(employee) gives an empty string because it is only a fetch table.
        /// </summary>
        public static string GetTableStringName(Dictionary<string, Type> tableList, Type value)
        {
            if (tableList.ContainsValue(value))
            {
                return tableList.FirstOrDefault(t => t.Value == value).Key;
            }
            return string.Empty;
        }

        public static string GetPushTableStringName(Type value)
        {
            return TableListHelper.GetTableStringName(TableListHelper.PushTableList, value);
        }

        /// <summary>
        /// Only FetchTableList is searched. An unknown name, or one removed by GetTableStringList,
        /// returns null.
        /// </summary>
        public static Type GetTableType(string tableName)
        {
            Type value;
            if (FetchTableList.TryGetValue(tableName, out value))
            {
                return value;
            }
            return null;
        }

        public static List<string> GetTableStringList()
        {
            // For editions that are neither Profi nor Enterprise, these five entries are removed
            // from the static FetchTableList itself. Afterwards GetTableType, GetTableTypeList()
            // and every later caller no longer see them for the rest of the process. Remove on an
            // already missing key does nothing, so repeated calls change nothing further.
            if (!CommonSettings.FeatureManagerInstance.IsProfiOrEnterprise())
            {
                FetchTableList.Remove("Aufgaben");
                FetchTableList.Remove("Tätigkeitsschlüssel");
                FetchTableList.Remove("Unterlagen");
                FetchTableList.Remove("Wartung");
                FetchTableList.Remove("Gebuchte Artikel");
            }
            return FetchTableList.Keys.ToList();
        }

        /// <summary>
        /// Returns the current values of FetchTableList, so it reflects any removals already made
        /// by GetTableStringList.
        /// </summary>
        public static List<Type> GetTableTypeList()
        {
            return FetchTableList.Values.ToList();
        }
        /// <summary>
        /// Expands selected display names into the ordered list of types to fetch. The caller's
        /// list is changed: the Adressen entry, if present, is removed after its four address types
        /// are added at the front.
        /// </summary>
        public static List<Type> GetTableTypeList(List<string> tableNameList)
        {
            var typeList = new List<Type>();
            var idxAdress = tableNameList.IndexOf("Adressen");
            if (idxAdress > -1)
            {
                typeList.Add(typeof(address_title));
                typeList.Add(typeof(address_rel));
                typeList.Add(typeof(address_contact));
                typeList.Add(typeof(address));
                tableNameList.RemoveAt(idxAdress);
            }
            foreach (string tableName in tableNameList)
            {
                Type type = GetTableType(tableName);
                // A table with no local rows is added alone; only when rows already exist do the
                // branches below add dependent types alongside it. Example: with stock rows
                // present, Lager yields stock, stock_place and stock_pos; with an empty stock
                // table it yields stock only.
                if ( CommonSettings.DbRepository.All(type).Count() <= 0)
                {
                    typeList.Add(type);
                }
                else if (type == typeof(employee))
                {
                    typeList.Add(type);
                    typeList.Add(typeof(employee_cost));
                }
                else if(type == typeof(article))
                {
                    // Inside each branch the order is fixed and is the order callers receive, for
                    // example article_unit before article and catalog before supplier.
                    typeList.Add(typeof(article_unit)); 
                    typeList.Add(type);
                }
                else if (type == typeof(stock))
                {
                    typeList.Add(type);
                    typeList.Add(typeof(stock_place));
                    typeList.Add(typeof(stock_pos));
                }
                else if (type == typeof(supplier))
                {
                    typeList.Add(typeof(catalog));
                    typeList.Add(type);
                }
                else if (type == typeof(service_object))
                {
                    typeList.Add(typeof(service_object));
                    typeList.Add(typeof(service_object_device));
                    typeList.Add(typeof(service_object_maintenance));
                    typeList.Add(typeof(c_incident_service_object_measure));
                }
                else if (type == typeof(c_incident))
                {
                    typeList.Add(type);
                    typeList.Add(typeof(c_offer));
                    typeList.Add(typeof(c_offer_pos));
                    typeList.Add(typeof(c_order));
                    typeList.Add(typeof(c_order_pos));
                    typeList.Add(typeof(osm_room));
                }
                else if (type == typeof(scheduler_appointment))
                {
                    typeList.Add(typeof(scheduler_resource));
                    typeList.Add(typeof(scheduler_resource_user));
                    typeList.Add(typeof(scheduler_category));
                    typeList.Add(type);
                }
                else if (type == typeof(scheduler_task))
                {
                    typeList.Add(typeof(scheduler_task2resource));
                    typeList.Add(type);
                }
                else if (type == typeof(file))
                {
                    typeList.Add(type);
                    typeList.Add(typeof(file_ref));
                }
                else if (type == typeof(conversation))
                {
                    typeList.Add(type);
                    typeList.Add(typeof(conversation_user));
                    typeList.Add(typeof(conversation_message));
                }
                else
                    typeList.Add(type);
            }
            // Names are processed in the caller's order after the address group, and a duplicate
            // name adds its types twice.
            return typeList;
        }
    }

    /// <summary>
    /// Wraps one display line for the pending-sync list.
    /// </summary>
    public class SyncListItemModel
    {
        public string TextItem { get; set; }

        public SyncListItemModel(string itemText)
        {
            this.TextItem = itemText;
        }

        /// <summary>
        /// Replaces TextItem with itemText; nothing is appended.
        /// </summary>
        public void SyncListAddItem(string itemText)
        {
            this.TextItem = itemText;
        }
    }

    public static class SyncObjectList
    {
        /// <summary>
        /// Shared counter written by GetSyncListObject. After each call it equals the number of
        /// items returned.
        /// </summary>
        public static int OpenSyncCount = 0;

        /// <summary>
        /// Builds the list of push tables that currently hold unsent objects, in the fixed order of
        /// the checks below rather than the order of PushTableList. Each text comes from
        /// GetPushTableStringName. c_order and employee_cost appear in PushTableList but are not
        /// checked here, so they never show up. Example: if only addresses and time entries are
        /// pending, the call returns two items and OpenSyncCount is 2.
        /// </summary>
        public static List<SyncListItemModel> GetSyncListObject()
        {
            List<SyncListItemModel> dataObjectList = new List<SyncListItemModel>();
            // Reset first so the count never carries over from an earlier call.
            OpenSyncCount = 0;

            if (RepositoryItem.Address.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(address))));
                OpenSyncCount++;
            }
            if (RepositoryItem.AddressRel.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(address_rel))));
                OpenSyncCount++;
            }
            if (AddressContactRepository.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(address_contact))));
                OpenSyncCount++;
            }
            if (RepositoryItem.Customer.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(customer))));
                OpenSyncCount++;
            }
            if (RepositoryItem.CIncident.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(c_incident))));
                OpenSyncCount++;
            }
            if (RepositoryItem.OsmRoom.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(osm_room))));
                OpenSyncCount++;
            }
            if (TimeFlowRepository.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(time_flow))));
                OpenSyncCount++;
            }

            // s_order, article_booking and stocktake are queried with ClosedStateType.Closed, and
            // osm with true, so what counts as pending for them depends on those repository
            // filters.
            if (SOrderRepository.ObjectsToPushSync(ClosedStateType.Closed).Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(s_order))));
                OpenSyncCount++;
            }
            if (RepositoryItem.ArticleBooking.ObjectsToPushSync(ClosedStateType.Closed).Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(article_booking))));
                OpenSyncCount++;
            }
            if (RepositoryItem.SchedulerAppointment.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(scheduler_appointment))));
                OpenSyncCount++;
            }            
            if (RepositoryItem.SchedulerTask.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(scheduler_task))));
                OpenSyncCount++;
            }
            if (StocktakeRepository.ObjectsToPushSync(ClosedStateType.Closed).Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(stocktake))));
                OpenSyncCount++;
            }
            if (OsmRepository.ObjectsToPushSync(true).Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(osm))));
                OpenSyncCount++;
            }
            if (FileRepository.ObjectsToPushSync().Any())
            {
                dataObjectList.Add(new SyncListItemModel(TableListHelper.GetPushTableStringName(typeof(file))));
                OpenSyncCount++;
            }

            return dataObjectList;
        }
    }
}
