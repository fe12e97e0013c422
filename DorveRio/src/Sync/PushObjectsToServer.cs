/*
 * Collects the locally pending records that the sync should send and appends each one, converted
 * to its shared DTO, to the outgoing WSPushDto. PushObjectsToServer plugs into DtoPusher through
 * two overrides: one fills msg.Objects with business records and the other with conversation
 * records. Each private helper asks a repository for its ObjectsToPushSync set, runs each row
 * through the shared ClientToServerMapper via MapToDto, and adds the result. Headers are always
 * added before their positions, and several header types are filtered by closed state or only
 * carry children under extra conditions. The DTO pairings used here are the ones DtoTypeMappings
 * registers.
 */
using Realms;
using DorveRio.BaseObjects.Base;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using System.Linq;
using Calnotor.BO.Core.DTO;
using Calnotor.ERP.Shared;
using Calnotor.ERP.Shared.DTO;

namespace DorveRio.Sync
{
    public class PushObjectsToServer : DtoPusher
    {
        /// <summary>
        /// Every pass appends to the same msg.Objects list in this order, so addresses, address
        /// relations and contacts come before customers, and incidents come before time flows. A
        /// pass with nothing pending adds nothing.
        /// </summary>
        protected override void LoadAndMapObjects(WSPushDto msg)
        {
            AddressToDtoMap(msg);
            AddressRelToDtoMap(msg);
            AddressContactToDtoMap(msg);
            CustomerToDtoMap(msg);
            CIncidentToDtoMap(msg);
            TimeFlowToDtoMap(msg);
            SOrderToDtoMap(msg);
            ArticleBookingToDtoMap(msg);
            SchedulerAppointmentToDtoMap(msg);
            SchedulerTaskToDtoMap(msg);
            StocktakeToDtoMap(msg);
            OsmRoomToDtoMap(msg);
            OsmToDtoMap(msg);
            FileToDtoMap(msg);
            FileRefToDtoMap(msg);
            UserDeviceGpsToDtoMap(msg);
        }

        /// <summary>
        /// Conversations are added before their users and messages, so within this override the
        /// conversation rows come first in msg.Objects.
        /// </summary>
        protected override void LoadAndMapConversationObjects(WSPushDto msg)
        {
            // even m:n-table must push objects of the remote created ones to sync them.
            ConversationToDtoMap(msg);
            ConversationUserToDtoMap(msg);
            ConversationMessageToDtoMap(msg);
        }

        /// <summary>
        /// One mapper instance per pusher, shared by every helper through MapToDto.
        /// </summary>
        private ClientToServerMapper Mapper = new ClientToServerMapper();
        /// <summary>
        /// TSrc must be a Realm object implementing ITableWithID, and TDto a DataTransferObject
        /// with a parameterless constructor. The method only forwards to Mapper.Map, so every
        /// conversion rule comes from ClientToServerMapper.
        /// </summary>
        public TDto MapToDto<TSrc, TDto>(TSrc obj)
        where TSrc : RealmObject, ITableWithID
        where TDto : DataTransferObject, new()
        {
            return Mapper.Map<TSrc, TDto>(obj);
        }
        private void AddressToDtoMap(WSPushDto msg)
        {
            // Each plain helper follows this shape: take the repository's pending rows, map one
            // DTO per row, and append it. Order follows the repository's enumeration.
            var objects = RepositoryItem.Address.ObjectsToPushSync();
            foreach (var o in objects)
            {
                AddressDto dto = MapToDto<address, AddressDto>(o);
                msg.Objects.Add(dto);
            }
        }
        private void AddressRelToDtoMap(WSPushDto msg)
        {
            var objects = RepositoryItem.AddressRel.ObjectsToPushSync();
            foreach (var o in objects)
            {
                AddressRelDto dto = MapToDto<address_rel, AddressRelDto>(o);
                msg.Objects.Add(dto);
            }
        }
        private void AddressContactToDtoMap(WSPushDto msg)
        {
            var objects = AddressContactRepository.ObjectsToPushSync();
            foreach (var o in objects)
            {
                AddressContactDto dto = MapToDto<address_contact, AddressContactDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void CustomerToDtoMap(WSPushDto msg)
        {
            var objects = RepositoryItem.Customer.ObjectsToPushSync();
            foreach (var o in objects)
            {
                CustomerDto dto = MapToDto<customer, CustomerDto>(o);
                msg.Objects.Add(dto);
            }
        }
        private void CIncidentToDtoMap(WSPushDto msg)
        {
            var objects = RepositoryItem.CIncident.ObjectsToPushSync();
            foreach(var o in objects)
            {
                CIncidentDto dto = MapToDto<c_incident, CIncidentDto>(o);
                msg.Objects.Add(dto);
            }
        }
        private void TimeFlowToDtoMap(WSPushDto msg)
        {
            // Every pending time flow header is sent; its dependents are gathered per header
            // below.
            var objects = TimeFlowRepository.ObjectsToPushSync();
            foreach (var o in objects)
            {
                TimeFlowDto dto = MapToDto<time_flow, TimeFlowDto>(o);
                msg.Objects.Add(dto);
                // Positions, work tags, articles, sets, charges, the measurement sheet and service
                // object measures are collected only for a header whose id is zero or negative. A
                // header with a positive id, e.g. 42, is sent alone by this pass.
                if (o.id <= 0)
                {
                    foreach (var o1 in TimeFlowPosRepository.ObjectsToPushSync(o))
                    {
                        TimeFlowPosDto dto1 = MapToDto<time_flow_pos, TimeFlowPosDto>(o1);
                        msg.Objects.Add(dto1);
                        // Work tags are nested per position, so each position DTO is followed
                        // directly by its own tags, e.g. pos A, A's tags, pos B, B's tags.
                        foreach (var o11 in TimeFlowPosWorkTagRepository.ObjectsToPushSync(o1))
                        {
                            TimeFlowPosWorkTagDto dto11 = MapToDto<time_flow_pos_work_tag, TimeFlowPosWorkTagDto>(o11);
                            msg.Objects.Add(dto11);
                        }
                    }
                    foreach (var o2 in TimeFlowArticleRepository.ObjectsToPushSync(o))
                    {
                        TimeFlowArticleDto dto2 = MapToDto<time_flow_article, TimeFlowArticleDto>(o2);
                        msg.Objects.Add(dto2);
                    }
                    foreach (var o4 in TimeFlowSetRepository.ObjectsToPushSync(o))
                    {
                        TimeFlowSetDto dto4 = MapToDto<time_flow_set, TimeFlowSetDto>(o4);
                        msg.Objects.Add(dto4);
                    }
                    foreach (var o5 in TimeFlowChargeRepository.ObjectsToPushSync(o))
                    {
                        TimeFlowChargeDto dto5 = MapToDto<time_flow_charge, TimeFlowChargeDto>(o5);
                        msg.Objects.Add(dto5);
                    }
                    // This overload yields a single osm or null for the time flow. Null skips the
                    // whole block.
                    var osm = OsmRepository.ObjectsToPushSync(o);
                    if (osm != null)
                    {
                        var __objects = OsmPosRepository.ObjectsToPushSync(osm);
                        // The osm header is added only when it has at least one pending position,
                        // so an osm with zero pending positions is not sent from here. Its
                        // positions follow it directly.
                        if (__objects.Any())
                        {
                            OsmDto osm_dto = MapToDto<Do.osm, OsmDto>(osm);
                            msg.Objects.Add(osm_dto);
                            foreach (var __o in __objects)
                            {
                                OsmPosDto __dto = MapToDto<osm_pos, OsmPosDto>(__o);
                                msg.Objects.Add(__dto);
                            }
                        }
                    }

                    foreach (var o6 in TimeFlowServiceObjectMeasureRepository.ObjectsToPushSync(o))
                    {
                        TimeFlowServiceObjectMeasureDto dto6 = MapToDto<time_flow_service_object_measure, TimeFlowServiceObjectMeasureDto>(o6);
                        msg.Objects.Add(dto6);
                    }
                }
            }
        }
        private void SOrderToDtoMap(WSPushDto msg)
        {
            // Only service orders matching ClosedStateType.closed_by_doer are read. Each is
            // followed in msg.Objects by the pending positions returned for it.
            var objects = SOrderRepository.ObjectsToPushSync(ClosedStateType.closed_by_doer);
            foreach(var o in objects)
            {
                SOrderDto dto = MapToDto<s_order, SOrderDto>(o);
                msg.Objects.Add(dto);
                foreach (var o1 in SOrderPosRepository.ObjectsToPushSync(o))
                {
                    SOrderPosDto dto1 = MapToDto<s_order_pos, SOrderPosDto>(o1);
                    msg.Objects.Add(dto1);
                }
            }
        }
        private void ArticleBookingToDtoMap(WSPushDto msg)
        {
            // Same header-then-positions shape as SOrderToDtoMap, also filtered by closed_by_doer,
            // but reached through RepositoryItem.
            var objects = Repositories.RepositoryItem.ArticleBooking.ObjectsToPushSync(ClosedStateType.closed_by_doer);
            foreach (var o in objects)
            {
                ArticleBookingDto dto = MapToDto<article_booking, ArticleBookingDto>(o);
                msg.Objects.Add(dto);
                foreach (var o1 in Repositories.RepositoryItem.ArticleBookingPos.ObjectsToPushSync(o))
                {
                    ArticleBookingPosDto dto1 = MapToDto<article_booking_pos, ArticleBookingPosDto>(o1);
                    msg.Objects.Add(dto1);
                }
            }
        }

        private void SchedulerAppointmentToDtoMap(WSPushDto msg) 
        {
            var objects = RepositoryItem.SchedulerAppointment.ObjectsToPushSync();
            foreach(var o in objects)
            {
                SchedulerAppointmentDto dto = MapToDto<scheduler_appointment, SchedulerAppointmentDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void SchedulerTaskToDtoMap(WSPushDto msg) 
        {
            var objects = RepositoryItem.SchedulerTask.ObjectsToPushSync();
            foreach(var o in objects)
            {
                SchedulerTaskDto dto = MapToDto<scheduler_task, SchedulerTaskDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void StocktakeToDtoMap(WSPushDto msg)
        {
            // Stocktakes use the same closed_by_doer filter, and each is followed by its pending
            // positions.
            var objects = StocktakeRepository.ObjectsToPushSync(ClosedStateType.closed_by_doer);
            foreach (var o in objects)
            {
                StocktakeDto dto = MapToDto<Do.stocktake, StocktakeDto>(o);
                msg.Objects.Add(dto);
                foreach (var o1 in RepositoryItem.StocktakePos.ObjectsToPushSync(o))
                {
                    StocktakePosDto dto1 = MapToDto<stocktake_pos, StocktakePosDto>(o1);
                    msg.Objects.Add(dto1);
                }
            }
        }

        private void OsmToDtoMap(WSPushDto msg)
        {
            // Called with true, unlike the time-flow path, which looks up the osm for a single
            // time flow. As there, an osm is added only when it has pending positions, and its
            // positions follow it.
            var osms = OsmRepository.ObjectsToPushSync(true);
            foreach (var o in osms)
            {
                var objects = OsmPosRepository.ObjectsToPushSync(o);
                if (objects.Any())
                {
                    OsmDto osm_dto = MapToDto<Do.osm, OsmDto>(o);
                    msg.Objects.Add(osm_dto);
                    foreach (var __o in objects)
                    {
                        OsmPosDto __dto = MapToDto<osm_pos, OsmPosDto>(__o);
                        msg.Objects.Add(__dto);
                    }
                }
            }
        }

        private void OsmRoomToDtoMap(WSPushDto msg)
        {
            var objects = RepositoryItem.OsmRoom.ObjectsToPushSync();
            foreach(var o in objects)
            {
                OsmRoomDto dto = MapToDto<osm_room, OsmRoomDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void FileRefToDtoMap(WSPushDto msg)
        {
            var objects = FileRefRepository.ObjectsToPushSync();
            foreach(var o in objects)
            {
                FileRefDto dto = MapToDto<file_ref, FileRefDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void FileToDtoMap(WSPushDto msg)
        {
            var objects = FileRepository.ObjectsToPushSync();
            foreach (var o in objects)
            {
                FileDto dto = MapToDto<Do.file, FileDto>(o);
                // image_data is set after mapping, replacing whatever the mapper produced, with
                // the bytes that Utils.MergeAnnexImageToByteArray builds from the file's name.
                dto.image_data = Utils.MergeAnnexImageToByteArray(dto.filename);
                msg.Objects.Add(dto);
            }
        }

        private void ConversationToDtoMap(WSPushDto msg)
        {
            var objects = ConversationRepository.ObjectsToPushSync();
            foreach (var o in objects)
            {
                ConversationDto dto = MapToDto<conversation, ConversationDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void ConversationUserToDtoMap(WSPushDto msg)
        {
            var objects = ConversationUserRepository.ObjectsToPushSync();
            foreach (var o in objects)
            {
                ConversationUserDto dto = MapToDto<conversation_user, ConversationUserDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void ConversationMessageToDtoMap(WSPushDto msg)
        {
            var objects = ConversationMessageRepository.ObjectsToPushSync();
            foreach (var o in objects)
            {
                ConversationMessageDto dto = MapToDto<conversation_message, ConversationMessageDto>(o);
                msg.Objects.Add(dto);
            }
        }

        private void UserDeviceGpsToDtoMap(WSPushDto msg)
        {
            // Last pass of LoadAndMapObjects, so GPS rows come after every other record this
            // override adds.
            var objects = UserDeviceGpsRepository.ObjectsToPushSync();
            foreach (var o in objects)
            {
                UserDeviceGpsDto dto = MapToDto<user_device_gps, UserDeviceGpsDto>(o);
                msg.Objects.Add(dto);
            }
        }
    }
}
