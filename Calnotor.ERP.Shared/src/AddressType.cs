/*
 * Numbers address kinds: person (0) and company (1), both with images; delivery, invoice and
 * postal address kinds (2 to 4); and Normal (5). Person, PERSON and privat_person parse to 0, and
 * Company and ORGANISATION parse to 1.
 */
using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum AddressType
    {
        [UIImage(Common.Images.ImagesType.user_suit)]
        person = 0,
        [UIImage(Common.Images.ImagesType.building)]
        company = 1,
        [UIImage(Common.Images.ImagesType.lorry)]
        delivery_address = 2,
        invoice_address = 3,
        postal_address = 4,
        Normal = 5,

        // Spellings the app reads for person and company
        Person = person,
        PERSON = person,
        privat_person = person,
        Company = company,
        ORGANISATION = company,
    }
}
