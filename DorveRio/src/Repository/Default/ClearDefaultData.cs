/*
 * Wipes local data. ClearTableData removes every row of each table type in GetTableMasterList
 * inside one write transaction. ClearDefault does the same, then resets the stored device settings
 * and cleans up each incident through other repositories. ClearDataAndCloseApp runs ClearDefault
 * and then asks the native platform to close the app. The order matters because GetTableMasterList
 * reads the demo-mode flag that ClearDefault resets afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.BaseObjects.Base;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using Realms;
using Xamarin.Essentials;
using Calnotor.ERP.Shared;
using Xamarin.Forms;

namespace DorveRio.Repository.Default
{
    public static class ClearDefaultData
    {
        /// <summary>
        /// Table names are the types' class names, which RemoveAll uses as Realm object names. The
        /// user table is included only while demo mode is active, so outside demo mode stored users
        /// survive a wipe.
        /// </summary>
        public static List<Type> GetTableMasterList()
        {
            var tableNames = new List<Type>
            {
                typeof(address_title),
                typeof(address_rel),
                typeof(address_contact),
                typeof(address),

                typeof(signature_failure_reason),
                typeof(company),
                typeof(supplier),
                typeof(customer),
                typeof(article_unit),
                typeof(catalog),
                typeof(article),
                typeof(article_account_transfer),
                typeof(article_booking),
                typeof(article_booking_pos),
                typeof(time_type),
                typeof(article_work_tag),

                typeof(rich_text),
                typeof(rich_text_template),
                typeof(overtime_type),

                typeof(osm_room),
                typeof(osm_pos),
                typeof(osm),
                typeof(boq_pos),
                typeof(boq),

                typeof(stock),
                typeof(stock_place),
                typeof(stock_pos),
                typeof(stocktake),
                typeof(stocktake_pos),

                typeof(c_order),
                typeof(c_order_pos),
                typeof(c_offer),
                typeof(c_offer_pos),
                typeof(c_incident),
                typeof(c_incident_service_object_measure),
                typeof(c_incident_service_object_task),
                typeof(c_request),
                typeof(c_request_pos),
                typeof(s_order),
                typeof(s_order_pos),
                typeof(project),

                typeof(time_article),
                typeof(time_flow),
                typeof(time_flow_article),
                typeof(time_flow_catering_costs),
                typeof(time_flow_compensation),
                typeof(time_flow_charge),
                typeof(time_flow_pos),
                typeof(time_flow_pos_work_tag),
                typeof(time_flow_set),
                typeof(time_flow_service_object_measure),

                typeof(employee),
                typeof(employee_cost),

                typeof(scheduler_resource),
                typeof(scheduler_category),
                typeof(scheduler_resource_user),
                typeof(scheduler_appointment),
                typeof(scheduler_task2resource),
                typeof(scheduler_task),

                typeof(file_ref),
                typeof(file),

                typeof(conversation),
                typeof(conversation_message),
                typeof(conversation_user),

                typeof(user_history),
                typeof(user_note),

                typeof(user_config),
                typeof(user_device_gps),
                typeof(image),

                typeof(sync_data),

                typeof(user_permission),
                typeof(error_journal),
                typeof(delete_journal),
                typeof(service_agreement),
                typeof(service_object),
                typeof(service_object_device),
                typeof(service_object_maintenance)
            };

            if (DeviceConfig.IsDemoModeActive)
            {
                tableNames.Add(typeof(user));
            }

            return tableNames;
        }

        public static void ClearTableData()
        {
            var DbRepository = CommonSettings.DbRepository;
            var tableNames = GetTableMasterList();
            using (var trans = DbRepository.BeginWrite())
            {
                // RemoveAll logs and swallows its own errors, so a table that fails to clear does
                // not stop the others or block the commit.
                foreach (var tableType in tableNames)
                {
                    CommonSettings.DbRepository.RemoveAll(tableType.Name);
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// ClearTableData runs before IsDemoModeActive is set to false, so a device in demo mode
        /// also loses its users. Resetting the flag first would keep them.
        /// </summary>
        public static void ClearDefault()
        {

            ClearTableData();

            DeviceConfig.IsDemoModeActive = false;
            DeviceConfig.LastLoggedUser = null;
            DeviceConfig.LastUsedCompany = null;
            DeviceConfig.RegistrationDate = null;
            DeviceConfig.DeviceNumber = null;

            var DbRepository = CommonSettings.DbRepository;
            // For each incident, the related time flows, s orders, stock bookings and orders are
            // deleted through their repositories first. The incident itself is removed afterwards
            // in its own transaction, so it is still available to those calls.
            foreach (var item in RepositoryItem.CIncident.All())
            {
                TimeFlowRepository.DeleteTimeFlow(item);

                SOrderRepository.DeleteSOrderItems(item);
                RepositoryItem.ArticleBooking.DeleteStockBooking(item);
                COrderRepository.DeleteCIncidentOrder(item);
                using (var trans = DbRepository.BeginWrite())
                {
                    DbRepository.Remove(item);
                    trans.Commit();
                }
            }

        }
        /// <summary>
        /// Clears the same tables as ClearDefault but leaves the device settings and the incident
        /// cleanup untouched.
        /// </summary>
        public static void ClearSyncData()
        {
            ClearTableData();
        }
        public static void ClearDataAndCloseApp()
        {
            ClearDefault();
            // Any exception from resolving or calling the native close function is swallowed, so
            // the data wipe stands even when the app cannot close itself.
            try
            {
                DependencyService.Get<INativeFunctions>().CloseDorveRio();
            }
            catch (Exception)
            {
            }
        }
    }
}
