using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    /// <summary>
    /// Beziehungen zwischen zwei Adressen
    /// </summary>
    [UIImageShowType]
    public enum AddressRelationType
    {
        /// <summary>
        /// Only Branch has a Translation attribute; the other members have no display text here.
        /// </summary>
        [UIImage(Common.Images.ImagesType.lorry_flatbed)]
        Delivery = 0,
        [UIImage(Common.Images.ImagesType.users)]
        Contact = 1,
        [UIImage(Common.Images.ImagesType.briefcase)]
        Project = 2,
        [UIImage(Common.Images.ImagesType.money)]
        Billing = 3,
        [UIImage(Common.Images.ImagesType.wrench)]
        ServiceObject = 4,
        [Translation("Niederlassung")]
        [UIImage(Common.Images.ImagesType.building)]
        Branch = 5
    }
}
