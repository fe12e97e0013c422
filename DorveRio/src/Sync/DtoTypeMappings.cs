/*
 * Registers pairings between the shared DTO types from the Calnotor DTO namespaces and the local
 * data-object classes in DorveRio.Do whose snake_case names match them. RegisterTypeMappings is
 * the single entry point. A static RunOnceGuard turns every call after the first into a no-op.
 * Each pairing is one call to DataTransferObject.RegisterTypeMapping, with the DTO as the first
 * type argument and the local class as the second.
 */
using DorveRio.Do;
using Calnotor.BO.Core.DTO;
using Calnotor.Common;
using Calnotor.ERP.Shared.DTO;

namespace DorveRio.Sync
{
    // Register explicit type mappings using symbolic references to the actual DTO types (not to their Do namesakes)
    // NOTE: This is required because the (reference) implementations (in Calnotor.ERP.Server) of DataTransferObject.RegisterTypeMapping()
    //       exist in respective static classes for the Server (DtoTypeMapping) and the Client (DtoTypeMappings) - 
    //       and only the Server's implementation is used when running the Client (whereas only the Client's implementation is working when running the server)
    //       
    // Hint: If additional DTOs have to be mapped, ensure that the mapping definition exists in at the Client side!
    internal static class DtoTypeMappings
    {
        /// <summary>
        /// Registrations happen only inside this method, so any conversion that depends on one of
        /// these pairings needs this method to have run first. Calling it again later is harmless
        /// because of the guard below.
        /// </summary>
        public static void RegisterTypeMappings()
        {
            // m_RunOnceGuard is a static readonly field, so all callers share its state. Once
            // IsFirstRun has answered true, every later call returns here and no pairing is
            // registered a second time.
            if (!m_RunOnceGuard.IsFirstRun())
            {
                return;
            }

            // Each line pairs a DTO type with the DorveRio.Do class for the same entity, e.g.
            // SignatureFailureReasonDto with signature_failure_reason. Bringing another entity
            // into the sync means adding one more line of this form here.
            DataTransferObject.RegisterTypeMapping<SignatureFailureReasonDto,signature_failure_reason>();
            DataTransferObject.RegisterTypeMapping<TimeTypeDto,time_type>();
            DataTransferObject.RegisterTypeMapping<OvertimeTypeDto,overtime_type>();
            DataTransferObject.RegisterTypeMapping<DeleteJournalDto,delete_journal>();
            DataTransferObject.RegisterTypeMapping<AddressTitleDto,address_title>();
            DataTransferObject.RegisterTypeMapping<AddressDto,address>();
            DataTransferObject.RegisterTypeMapping<AddressContactDto,address_contact>();
            DataTransferObject.RegisterTypeMapping<AddressRelDto,address_rel>();
            DataTransferObject.RegisterTypeMapping<CatalogDto,catalog>();
            DataTransferObject.RegisterTypeMapping<ArticleUnitDto,article_unit>();
            DataTransferObject.RegisterTypeMapping<ArticleWorkTagDto,article_work_tag>();
            DataTransferObject.RegisterTypeMapping<ArticleDto,article>();
            DataTransferObject.RegisterTypeMapping<ArticleIdentDto,article_ident>();
            DataTransferObject.RegisterTypeMapping<ArticleIdentRelDto,article_ident_rel>();
            DataTransferObject.RegisterTypeMapping<CompanyDto,company>();
            DataTransferObject.RegisterTypeMapping<CustomerDto,customer>();
            DataTransferObject.RegisterTypeMapping<SupplierDto,supplier>();
            DataTransferObject.RegisterTypeMapping<EmployeeDto,employee>();
            DataTransferObject.RegisterTypeMapping<EmployeeCostDto,employee_cost>();
            DataTransferObject.RegisterTypeMapping<StockDto,stock>();
            DataTransferObject.RegisterTypeMapping<StockPlaceDto,stock_place>();
            DataTransferObject.RegisterTypeMapping<StockPosDto,stock_pos>();
            DataTransferObject.RegisterTypeMapping<StocktakeDto,stocktake>();
            DataTransferObject.RegisterTypeMapping<StocktakePosDto,stocktake_pos>();
            DataTransferObject.RegisterTypeMapping<RichTextTemplateDto, rich_text_template>();
            DataTransferObject.RegisterTypeMapping<ProjectDto,project>();
            // Incidents, requests, offers and orders each get two separate mappings, one for the
            // header type and one for its _pos type. Registering a header does not register its
            // positions.
            DataTransferObject.RegisterTypeMapping<CIncidentDto,c_incident>();
            DataTransferObject.RegisterTypeMapping<CRequestDto, c_request>();
            DataTransferObject.RegisterTypeMapping<CRequestPosDto, c_request_pos>();
            DataTransferObject.RegisterTypeMapping<COfferDto, c_offer>();
            DataTransferObject.RegisterTypeMapping<COfferPosDto, c_offer_pos>();
            DataTransferObject.RegisterTypeMapping<COrderDto, c_order>();
            DataTransferObject.RegisterTypeMapping<COrderPosDto, c_order_pos>();
            DataTransferObject.RegisterTypeMapping<BoqDto,boq>();
            DataTransferObject.RegisterTypeMapping<BoqPosDto,boq_pos>();
            DataTransferObject.RegisterTypeMapping<OsmRoomDto,osm_room>();
            DataTransferObject.RegisterTypeMapping<OsmDto,osm>();
            DataTransferObject.RegisterTypeMapping<OsmPosDto,osm_pos>();
            // The time flow header and its dependents (positions, position work tags, articles,
            // sets, charges) all have pairings here. PushObjectsToServer sends them together under
            // a time flow whose id is zero or less.
            DataTransferObject.RegisterTypeMapping<TimeFlowDto,time_flow>();
            DataTransferObject.RegisterTypeMapping<TimeFlowPosDto,time_flow_pos>();
            DataTransferObject.RegisterTypeMapping<TimeFlowPosWorkTagDto,time_flow_pos_work_tag>();
            DataTransferObject.RegisterTypeMapping<TimeFlowArticleDto, time_flow_article>();
            DataTransferObject.RegisterTypeMapping<TimeFlowSetDto, time_flow_set>();
            DataTransferObject.RegisterTypeMapping<TimeFlowChargeDto, time_flow_charge>();
            DataTransferObject.RegisterTypeMapping<ServiceAgreementDto,service_agreement>();
            DataTransferObject.RegisterTypeMapping<ServiceObjectDto,service_object>();
            DataTransferObject.RegisterTypeMapping<ServiceObjectDeviceDto,service_object_device>();
            DataTransferObject.RegisterTypeMapping<ServiceObjectMaintenanceDto,service_object_maintenance>();
            DataTransferObject.RegisterTypeMapping<CIncidentServiceObjectMeasureDto, c_incident_service_object_measure>();
            DataTransferObject.RegisterTypeMapping<CIncidentServiceObjectTask, c_incident_service_object_task>();
            DataTransferObject.RegisterTypeMapping<TimeFlowServiceObjectMeasureDto,time_flow_service_object_measure>();
            // Service orders, article bookings and their positions are registered here.
            // PushObjectsToServer pushes them as header followed by positions, filtered by
            // closed_by_doer.
            DataTransferObject.RegisterTypeMapping<SOrderDto,s_order>();
            DataTransferObject.RegisterTypeMapping<SOrderPosDto,s_order_pos>();
            DataTransferObject.RegisterTypeMapping<ArticleBookingDto, article_booking>();
            DataTransferObject.RegisterTypeMapping<ArticleBookingPosDto, article_booking_pos>();
            DataTransferObject.RegisterTypeMapping<SchedulerResourceDto,scheduler_resource>();
            DataTransferObject.RegisterTypeMapping<SchedulerResourceUserDto,scheduler_resource_user>();
            DataTransferObject.RegisterTypeMapping<SchedulerCategoryDto,scheduler_category>();
            DataTransferObject.RegisterTypeMapping<SchedulerAppointmentDto,scheduler_appointment>();
            DataTransferObject.RegisterTypeMapping<SchedulerTaskDto,scheduler_task>();
            DataTransferObject.RegisterTypeMapping<SchedulerTask2ResourceDto,scheduler_task2resource>();
            // Files and file references are separate mappings. PushObjectsToServer likewise sends
            // file rows and file references in two separate passes.
            DataTransferObject.RegisterTypeMapping<FileDto,file>();
            DataTransferObject.RegisterTypeMapping<FileRefDto,file_ref>();
            // These three conversation pairings are the types that PushObjectsToServer sends from
            // LoadAndMapConversationObjects.
            DataTransferObject.RegisterTypeMapping<ConversationDto,conversation>();
            DataTransferObject.RegisterTypeMapping<ConversationUserDto,conversation_user>();
            DataTransferObject.RegisterTypeMapping<ConversationMessageDto,conversation_message>();
            DataTransferObject.RegisterTypeMapping<ArticleAccountTransferDto,article_account_transfer>();
            // user_device_gps is the last pairing and matches the last pass in
            // PushObjectsToServer.LoadAndMapObjects.
            DataTransferObject.RegisterTypeMapping<UserDeviceGpsDto,user_device_gps>();
        }

        // static part
        private static readonly RunOnceGuard m_RunOnceGuard = new RunOnceGuard();
    }
}
