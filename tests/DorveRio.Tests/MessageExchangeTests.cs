using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calnotor.BO.Core;
using Calnotor.BO.Core.DTO;
using Calnotor.BO.Core.Messages;
using Calnotor.BO.Core.Serialization;
using Calnotor.Common;
using Calnotor.Common.Serialization;
using Calnotor.ERP.Shared;
using Calnotor.ERP.Shared.DTO;
using Calnotor.ERP.Shared.Messages;
using Xunit;

namespace DorveRio.Tests.MessageExchange
{
    // Concrete messages named like the app's, so the wire type names match; Execute does nothing,
    // the test itself plays the server.
    public class WSDeviceAuthorization : Calnotor.ERP.Shared.Messages.WSDeviceAuthorization
    {
        public WSDeviceAuthorization(WSMessageList list) : base(list) { }
        public override void Execute() { }
    }

    public class WSFetchDto : Calnotor.ERP.Shared.Messages.WSFetchDto
    {
        public WSFetchDto(WSMessageList list) : base(list) { }
        public override void Execute() { }
    }

    public class TestMessageList : WSMessageList
    {
        int m_NextId;

        public TestMessageList(LocationType location) : base(location) { }

        public override int GenerateMessageID() => ++m_NextId;

        public override WSMessage CreateMessage(string type, int id)
        {
            WSMessage msg = type == nameof(WSDeviceAuthorization) ? new WSDeviceAuthorization(this) : new WSFetchDto(this);
            msg.MessageID = id;
            return msg;
        }
    }

    public class MessageExchangeTests
    {
        static MessageExchangeTests()
        {
            WSMessage.GetMessageSerializer = (msg, writer, location) => new MessageListSerializer(writer, location);
            WSMessage.GetMessageParser = (msg, reader, location) => new MessageParser(new SerializationReaderXml(reader), location);
            DataTransferObject.CreateDto = reader => DataTransferObject.CreateHelper(reader, typeof(AddressDto).Assembly);
        }

        /// <summary>
        /// Sends the client's list through the server side and back: serialize, parse at the
        /// server, answer, serialize, parse at the client. Returns the server's message.
        /// </summary>
        static T Exchange<T>(T request, Action<T> answer) where T : WSMessage
        {
            var body = new MemoryStream();
            request.MessageList.Serialize(body);
            var server = new TestMessageList(LocationType.AtServer);
            server.Parse(new MemoryStream(body.ToArray()));
            var received = (T)server.Messages.Single();
            answer(received);
            var reply = new MemoryStream();
            server.Serialize(reply);
            request.MessageList.Parse(new MemoryStream(reply.ToArray()));
            return received;
        }

        [Fact]
        public void DeviceAuthorizationRoundTrip()
        {
            var request = new WSDeviceAuthorization(new TestMessageList(LocationType.AtClient))
            {
                Device = new DeviceInfo { Name = "Phone", UID = "dev-1", Model = "M1", Platform = "Android" },
                MobileVersion = "1.5.2.610",
                AuthToken = "",
            };

            var atServer = Exchange(request, r =>
            {
                r.AuthState = DeviceAuthorizationState.Authorized;
                r.DeviceNumber = "7";
                r.Users = new List<UserLogin>
                {
                    new UserLogin { id = 3, username = "anna", pin = "1234", address_id = 30, permissions = new List<string> { "Sync", "Settings" } },
                };
                r.Features = new List<MobileLicenseFeature>();
            });

            Assert.Equal("dev-1", atServer.Device.UID);
            Assert.Equal("Android", atServer.Device.Platform);
            Assert.Equal("1.5.2.610", atServer.MobileVersion);
            Assert.Equal("", atServer.AuthToken);

            Assert.Equal(DeviceAuthorizationState.Registered, request.AuthState);
            Assert.Equal("7", request.DeviceNumber);
            var user = Assert.Single(request.Users);
            Assert.Equal((3L, "anna", "1234", 30L), (user.id, user.username, user.pin, user.address_id));
            Assert.Equal(new[] { "Sync", "Settings" }, user.permissions);
            Assert.NotNull(request.Features);
            Assert.Empty(request.Features);
            Assert.Null(request.ErrorText);
        }

        [Fact]
        public void FetchDtoRoundTripKeepsReferences()
        {
            var lastFetch = new DateTimeOffset(2024, 5, 1, 8, 0, 0, TimeSpan.FromHours(2));
            var request = new WSFetchDto(new TestMessageList(LocationType.AtClient))
            {
                MainTable = new QualifiedTableName("", "address"),
                LastFetch = lastFetch,
                StartId = 0,
            };
            var uid = Guid.NewGuid();
            var created = new DateTime(2024, 4, 30, 12, 30, 0, DateTimeKind.Local);

            var atServer = Exchange(request, r =>
            {
                // The address refers to a contact written after it; the contact refers back.
                var address = new AddressDto { id = 10, uid = uid, State = BusinessObjStateType.Modified, name = "Muster", forename = "", city = "Ulm", create_date = created };
                var contact = new AddressContactDto { id = 20, State = BusinessObjStateType.Unchanged, address_id = address, data = "0731 1", type = AddressContactType.phone };
                address.phone_address_contact_id = contact;
                r.Objects = new List<DataTransferObject> { address, contact };
                r.ServerTime = lastFetch.AddHours(1);
                r.NextStartId = 20;
            });

            Assert.Equal("address", atServer.MainTable.ToString());
            Assert.Equal(lastFetch, atServer.LastFetch);

            Assert.Equal(2, request.Objects.Count);
            var addr = Assert.IsType<AddressDto>(request.Objects[0]);
            var cont = Assert.IsType<AddressContactDto>(request.Objects[1]);
            Assert.Same(cont, addr.phone_address_contact_id);
            Assert.Same(addr, cont.address_id);
            Assert.Null(addr.mobile_address_contact_id);
            Assert.Equal((10L, uid, BusinessObjStateType.Modified), (addr.id, addr.uid.Value, addr.State));
            Assert.Equal(("Muster", "", "Ulm", created), (addr.name, addr.forename, addr.city, addr.create_date));
            Assert.Equal((20L, BusinessObjStateType.Unchanged, "0731 1", AddressContactType.phone), (cont.id, cont.State, cont.data, cont.type));
            Assert.Null(cont.uid);
            Assert.Equal(lastFetch.AddHours(1), request.ServerTime);
            Assert.Equal(20, request.NextStartId);
        }
    }
}
