/*
 * Device authorization states 0 to 6; three of them have a caption and an image. Registered, Ok
 * and AUTHORIZED parse to Authorized (1), and NotAuthorized parses to Unauthorized (2).
 */
using Calnotor.BO.Core;
using Calnotor.BO;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum DeviceAuthorizationState
    {
        [Translation("")]
        [UIImage(Common.Images.ImagesType.empty)]
        None = 0,
        [Translation("Autorisiert")]
        [UIImage(Common.Images.ImagesType.phone)]
        Authorized = 1,
        [Translation("Unberechtigt")]
        [UIImage(Common.Images.ImagesType.phone_delete)]
        Unauthorized = 2,
        /// <summary>
        /// States 3 to 6 carry neither a caption nor an image attribute.
        /// </summary>
        WaitForAuthorization = 3,
        NotYetRegistered = 4,
        Blocked = 5,
        OldVersion = 6,

        /// <summary>
        /// Other spellings read by the app for the same states.
        /// </summary>
        Registered = Authorized,
        Ok = Authorized,
        AUTHORIZED = Authorized,
        NotAuthorized = Unauthorized
    }
}
