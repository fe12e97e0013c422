using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum AddressContactType
    {
        /// <summary>
        /// misc has no icon, unlike the other contact kinds.
        /// </summary>
        misc = 0,
        // The app's other spellings follow the member they name and keep the members in value
        // order; Enum.ToString then still returns the original name.
        Sonstiges = misc,
        [UIImage(Common.Images.ImagesType.contact_phone)]
        phone = 1,
        Telefon = phone,
        Phone = phone,
        TelefonOffice = phone,
        Businessphone = phone,
        [UIImage(Common.Images.ImagesType.contact_mobile)]
        mobile = 2,
        Mobiltelefon = mobile,
        Mobile = mobile,
        [UIImage(Common.Images.ImagesType.contact_email)]
        email = 3,
        EMail = email,
        EmailHome = email,
        [UIImage(Common.Images.ImagesType.contact_url)]
        url = 4,
        HomePage = url,
        [UIImage(Common.Images.ImagesType.contact_fax)]
        fax = 5,
        Fax = fax,
        TelefonHome = 6
    }
}
