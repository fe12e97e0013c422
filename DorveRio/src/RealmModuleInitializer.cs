using System;

/// <summary>
/// The class that is used to initialize realm.
/// </summary>
internal class RealmModuleInitializer
{
    /// <summary>
    /// This is called at application startup 
    /// to register all of the realm objects the any of the 
    /// referenced realm dlls has.
    /// </summary>
    public static void Initialize()
    {
        // Registers every persisted record type with Realm's default schema. A type missing from
        // this list is not part of the default schema, so a default Realm cannot store or query
        // it. Adding, removing or changing a listed type changes the schema, and a Realm file
        // written with the old schema then needs a migration or a schema version change before it
        // opens. The list is kept alphabetical by type name, which makes a missing or duplicated
        // entry easier to spot. The order has no effect on Realm itself. This must run before the
        // first Realm instance is opened, because the default schema is read when a Realm is first
        // opened. A type added to the DorveRio.Do namespace is only picked up once it is listed
        // here. Removing a type that other listed types link to breaks the links from those types.
        Realms.Schema.RealmSchema.AddDefaultTypes(new Type[]
        {
            typeof(DorveRio.Do.address),
            typeof(DorveRio.Do.address_contact),
            typeof(DorveRio.Do.address_rel),
            typeof(DorveRio.Do.address_title),
            typeof(DorveRio.Do.article),
            typeof(DorveRio.Do.article_account_transfer),
            typeof(DorveRio.Do.article_booking),
            typeof(DorveRio.Do.article_booking_pos),
            typeof(DorveRio.Do.article_ident),
            typeof(DorveRio.Do.article_ident_rel),
            typeof(DorveRio.Do.article_unit),
            typeof(DorveRio.Do.article_work_tag),
            typeof(DorveRio.Do.boq),
            typeof(DorveRio.Do.boq_pos),
            typeof(DorveRio.Do.catalog),
            typeof(DorveRio.Do.company),
            typeof(DorveRio.Do.conversation),
            typeof(DorveRio.Do.conversation_message),
            typeof(DorveRio.Do.conversation_user),
            typeof(DorveRio.Do.customer),
            typeof(DorveRio.Do.c_incident),
            typeof(DorveRio.Do.c_incident_service_object_measure),
            typeof(DorveRio.Do.c_incident_service_object_task),
            typeof(DorveRio.Do.c_offer),
            typeof(DorveRio.Do.c_offer_pos),
            typeof(DorveRio.Do.c_order),
            typeof(DorveRio.Do.c_order_pos),
            typeof(DorveRio.Do.c_request),
            typeof(DorveRio.Do.c_request_pos),
            typeof(DorveRio.Do.delete_journal),
            typeof(DorveRio.Do.device_config),
            typeof(DorveRio.Do.device_feature),
            typeof(DorveRio.Do.employee),
            typeof(DorveRio.Do.employee_cost),
            typeof(DorveRio.Do.error_journal),
            typeof(DorveRio.Do.file),
            typeof(DorveRio.Do.file_ref),
            typeof(DorveRio.Do.image),
            typeof(DorveRio.Do.osm),
            typeof(DorveRio.Do.osm_pos),
            typeof(DorveRio.Do.osm_room),
            typeof(DorveRio.Do.overtime_type),
            typeof(DorveRio.Do.project),
            typeof(DorveRio.Do.rich_text),
            typeof(DorveRio.Do.rich_text_template),
            typeof(DorveRio.Do.scheduler_appointment),
            typeof(DorveRio.Do.scheduler_category),
            typeof(DorveRio.Do.scheduler_resource),
            typeof(DorveRio.Do.scheduler_resource_user),
            typeof(DorveRio.Do.scheduler_task),
            typeof(DorveRio.Do.scheduler_task2resource),
            typeof(DorveRio.Do.service_agreement),
            typeof(DorveRio.Do.service_object),
            typeof(DorveRio.Do.service_object_device),
            typeof(DorveRio.Do.service_object_maintenance),
            typeof(DorveRio.Do.signature_failure_reason),
            typeof(DorveRio.Do.stock),
            typeof(DorveRio.Do.stocktake),
            typeof(DorveRio.Do.stocktake_pos),
            typeof(DorveRio.Do.stock_place),
            typeof(DorveRio.Do.stock_pos),
            typeof(DorveRio.Do.supplier),
            typeof(DorveRio.Do.sync_data),
            typeof(DorveRio.Do.s_order),
            typeof(DorveRio.Do.s_order_pos),
            typeof(DorveRio.Do.time_article),
            typeof(DorveRio.Do.time_flow),
            typeof(DorveRio.Do.time_flow_article),
            typeof(DorveRio.Do.time_flow_catering_costs),
            typeof(DorveRio.Do.time_flow_charge),
            typeof(DorveRio.Do.time_flow_compensation),
            typeof(DorveRio.Do.time_flow_pos),
            typeof(DorveRio.Do.time_flow_pos_work_tag),
            typeof(DorveRio.Do.time_flow_service_object_measure),
            typeof(DorveRio.Do.time_flow_set),
            typeof(DorveRio.Do.time_type),
            typeof(DorveRio.Do.user),
            typeof(DorveRio.Do.user_config),
            typeof(DorveRio.Do.user_device_gps),
            typeof(DorveRio.Do.user_history),
            typeof(DorveRio.Do.user_note),
            typeof(DorveRio.Do.user_permission),
        });
    }
}
