// Stand-in for the ERP server the app syncs with: the server side of the five messages the app
// sends. Execute fills the response members from the data store.
using System;
using System.Collections.Generic;
using System.Linq;
using Calnotor.BO.Core.DTO;
using Calnotor.ERP.Shared;
using Calnotor.ERP.Shared.Messages;
using CoreMessages = Calnotor.BO.Core.Messages;

namespace ErpServer
{
    public class WSDeviceAuthorization : Calnotor.ERP.Shared.Messages.WSDeviceAuthorization
    {
        public WSDeviceAuthorization(CoreMessages.WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
            var store = ((ServerMessageList)MessageList).Store;

            // The server is the licence source too and grants none.
            Features = new List<MobileLicenseFeature>();

            if (store.IsOldVersion(MobileVersion))
                AuthState = DeviceAuthorizationState.OldVersion;
            else if (!string.IsNullOrEmpty(AuthToken) && AuthToken != store.AuthToken)
                AuthState = DeviceAuthorizationState.NotAuthorized;
            else if (string.IsNullOrEmpty(AuthToken) && !store.IsApproved(Device.UID))
                AuthState = DeviceAuthorizationState.WaitForAuthorization;
            else
            {
                DeviceNumber = store.AuthorizeDevice(Device.UID);
                Users = store.Users();
                AuthState = DeviceAuthorizationState.Authorized;
            }
        }

        public override string ToString()
        {
            return $"WSDeviceAuthorization {Device?.UID} {MobileVersion} -> {AuthState}" + (Users == null ? "" : $", {Users.Count} users");
        }
    }

    public class WSDeviceLogin : Calnotor.ERP.Shared.Messages.WSDeviceLogin
    {
        public WSDeviceLogin(CoreMessages.WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
            var store = ((ServerMessageList)MessageList).Store;
            if (!store.IsApproved(Device.UID))
            {
                ErrorText = "Das Gerät ist nicht autorisiert.";
                return;
            }
            // Later lists are answered with or without the session header.
            SessionGuid = Guid.NewGuid();
        }

        public override string ToString()
        {
            return $"WSDeviceLogin {Device?.UID} -> {SessionGuid}";
        }
    }

    public class WSFetchDto : Calnotor.ERP.Shared.Messages.WSFetchDto
    {
        public WSFetchDto(CoreMessages.WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
            var store = ((ServerMessageList)MessageList).Store;
            ServerTime = DateTimeOffset.Now;

            long nextStartId;
            Objects = store.Fetch(MainTable?.ToString(), LastFetch, StartId, 100, out nextStartId);
            NextStartId = nextStartId;
        }

        public override string ToString()
        {
            return $"WSFetchDto {MainTable} since {LastFetch?.ToString("s") ?? "-"} from id {StartId} -> {Objects?.Count} objects";
        }
    }

    public class WSPushDto : Calnotor.ERP.Shared.Messages.WSPushDto
    {
        public WSPushDto(CoreMessages.WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
            var store = ((ServerMessageList)MessageList).Store;
            SavedObjects = store.Push(Objects ?? new List<DataTransferObject>());
        }

        public override string ToString()
        {
            return $"WSPushDto {Objects?.Count ?? 0} objects ({string.Join(", ", (Objects ?? new List<DataTransferObject>()).Select(o => o.GetType().Name + " " + o.State).Distinct())}) -> {SavedObjects?.Count} saved";
        }
    }

    public class WSLogout : Calnotor.ERP.Shared.Messages.WSLogout
    {
        public WSLogout(CoreMessages.WSMessageList list) : base(list)
        {
        }

        public override void Execute()
        {
        }

        public override string ToString()
        {
            // The device never fills the SessionGuid member, so the header names the session.
            return $"WSLogout {((ServerMessageList)MessageList).SessionGuid}";
        }
    }
}
