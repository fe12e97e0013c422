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
        // The app's other spellings follow the member they name and keep the members in value
        // order; Enum.ToString then still returns the original name.
        delivery = Delivery,
        DELIVER = Delivery,
        [UIImage(Common.Images.ImagesType.users)]
        Contact = 1,
        contact = Contact,
        CONTACT = Contact,
        [UIImage(Common.Images.ImagesType.briefcase)]
        Project = 2,
        project = Project,
        [UIImage(Common.Images.ImagesType.money)]
        Billing = 3,
        billing = Billing,
        INVOICE = Billing,
        [UIImage(Common.Images.ImagesType.wrench)]
        ServiceObject = 4,
        serviceObject = ServiceObject,
        Service = ServiceObject,
        Object = ServiceObject,
        [Translation("Niederlassung")]
        [UIImage(Common.Images.ImagesType.building)]
        Branch = 5,
        BRANCH_OFFICE = Branch,
        Other = 6
    }
}
