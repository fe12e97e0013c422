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
        [UIImage(Common.Images.ImagesType.contact_phone)]
        phone = 1,
        [UIImage(Common.Images.ImagesType.contact_mobile)]
        mobile = 2,
        [UIImage(Common.Images.ImagesType.contact_email)]
        email = 3,
        [UIImage(Common.Images.ImagesType.contact_url)]
        url = 4,
        [UIImage(Common.Images.ImagesType.contact_fax)]
        fax = 5
    }
}
