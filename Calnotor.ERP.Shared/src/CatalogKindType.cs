/*
 * Catalog kinds numbered 0 to 7; every kind except Normal has a German caption and an image.
 * Article parses to ArticleCatalog, Plan to SetCatalog and ArticleAdministration to
 * TemplateCustomer.
 */
using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum CatalogKindType
    {
        /// <summary>
        /// Normal is 0 and so is the default of an unset field.
        /// </summary>
        Normal = 0,
        [Translation("Freie Artikel Lieferant")]
        [UIImage(Common.Images.ImagesType.lorry)]
        TemplateSupplier = 1,
        [Translation("Freie Artikel Kunde")]
        [UIImage(Common.Images.ImagesType.user)]
        TemplateCustomer = 2,
        [Translation("Freie Artikel Firma")]
        [UIImage(Common.Images.ImagesType.building)]
        TemplateCompany = 3,
        [Translation("Standard Firma")]
        [UIImage(Common.Images.ImagesType.building)]
        DefaultCompany = 4,
        [Translation("System")]
        [UIImage(Common.Images.ImagesType.chip1)]
        System = 5,
        [Translation("Leistungen")]
        [UIImage(Common.Images.ImagesType.packages)]
        SetCatalog = 6,
        [Translation("Artikel")]
        [UIImage(Common.Images.ImagesType.package)]
        ArticleCatalog = 7,

        // Spellings the app reads for the same catalog kinds
        Article = ArticleCatalog,
        /// <summary>
        /// collectionMax has the same value, 7, as ArticleCatalog, which is the highest value, so
        /// it names no kind of its own.
        /// </summary>
        collectionMax = ArticleCatalog,
        Plan = SetCatalog,
        ArticleAdministration = TemplateCustomer
    }
}
