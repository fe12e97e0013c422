/*
 * Device authorization exchange. The request carries device details, the mobile version string and
 * an auth token. The response returns an authorization state, a device number, a list of user
 * logins and the licensed mobile features. DeviceInfo, UserLogin and MobileLicenseFeature are
 * plain field holders used by those members.
 */
using System;
using System.Collections.Generic;
using Calnotor.BO.Core.Messages;

namespace Calnotor.ERP.Shared.Messages
{
    public abstract class WSDeviceAuthorization : WSMessage
    {
        #region Members

        [WSMember(DirectionType.Request)]
        public DeviceInfo Device;

        [WSMember(DirectionType.Request)]
        public string MobileVersion;

        [WSMember(DirectionType.Request)]
        public string AuthToken;

        [WSMember(DirectionType.Response)]
        public DeviceAuthorizationState AuthState;

        [WSMember(DirectionType.Response)]
        public string DeviceNumber;

        [WSMember(DirectionType.Response)]
        public List<UserLogin> Users;

        [WSMember(DirectionType.Response)]
        public List<MobileLicenseFeature> Features;

        #endregion

        public WSDeviceAuthorization(WSMessageList list) : base(list) { }
    }

    
    public class DeviceInfo
    {
        public string Name;
        public string UID;
        public string Model;
        public string OSVersion;

        public string Platform;
        public string Idiom;
    }

    public class UserLogin
    {
        public long id;
        public string username;
        public string pin;
        public long address_id;
        public List<string> permissions;
    }

    public class MobileLicenseFeature
    {
        public string Name;
        public DateTime? Expires;
    }

    public static class DbMobileVersion
    {
        public static Version LastMobileVersion { get; } =
            new Version(1, 5, 2, 610);
    }
}
