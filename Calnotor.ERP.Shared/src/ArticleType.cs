/*
 * Numbers article kinds 0 to 8 and gives images to Time, Article, Cost and Set. article and
 * MaterialArticle parse to Article, service to Set and travelcost to Cost.
 */
using Calnotor.BO.Core;
using Calnotor.BO;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum ArticleType
    {
        /// <summary>
        /// Time is 0, so an unset ArticleType field reads as Time.
        /// </summary>
        [UIImage(Common.Images.ImagesType.images_media_text)]
        Time = 0,
        [UIImage(Common.Images.ImagesType.package)]
        Article = 1,
        [UIImage(Common.Images.ImagesType.images_albums66)]
        Cost = 2,
        [UIImage(Common.Images.ImagesType.packages)]
        Set = 3,
        Charge = 4,
        Compensation = 5,
        NarrativeTextArticle = 6,
        Multiple = 7,
        Variant = 8,

        // Spellings the app reads for the same article kinds
        article = Article,
        MaterialArticle = Article,
        service = Set,
        travelcost = Cost,
    }
}
