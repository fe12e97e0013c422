using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    /// <summary>
    /// Icons are chosen by a method, not only by the attribute.
    /// </summary>
    [UIImageShowType(Calnotor.BO.Core.UIImageShowType.Method)]
    public enum BoqPosType
    {

        /// <summary>
        /// Root (0) is the default value of an unset field.
        /// </summary>
        [UIImage(Common.Images.ImagesType.images_root)]
        Root = 0,
        [UIImage(Common.Images.ImagesType.images_albums)]
        Commission = 1,
        [UIImage(Common.Images.ImagesType.images_album28)]
        Lot = 2,
        [UIImage(Common.Images.ImagesType.images_album29)]
        Group = 3,
        [UIImage(Common.Images.ImagesType.funnel)]
        Markup = 4,
        [UIImage(Common.Images.ImagesType.images_album30)]
        Collection = 5, // gemischt
        [UIImage(Common.Images.ImagesType.images_album31)]
        GroupPos = 6,
        [UIImage(Common.Images.ImagesType.page_text_image)]
        TextCollection = 7,
        /// <summary>
        /// Set and SetCollection share an icon, as do Time and TimeCollection, Article and
        /// ArticleCollection, and Cost and CostCollection.
        /// </summary>
        [UIImage(Common.Images.ImagesType.images_SingleTurnOver)]
        Set = 8,
        [UIImage(Common.Images.ImagesType.images_SingleTurnOverNotOrdered)]
        FreeSet = 9,
        [UIImage(Common.Images.ImagesType.images_media_text)]
        TimeCollection = 10,
        [UIImage(Common.Images.ImagesType.images_SingleArticle)]
        ArticleCollection = 11,
        [UIImage(Common.Images.ImagesType.images_albums66)]
        CostCollection = 12,
        [UIImage(Common.Images.ImagesType.images_SingleTurnOver)]
        SetCollection = 13,
        [UIImage(Common.Images.ImagesType.images_media_text)]
        Time = 14,
        [UIImage(Common.Images.ImagesType.images_media_text_note)]
        FreeTime = 15,
        [UIImage(Common.Images.ImagesType.images_SingleArticle)]
        Article = 16,
        [UIImage(Common.Images.ImagesType.images_SingleArticleNotOrdered)]
        FreeArticle = 17,
        [UIImage(Common.Images.ImagesType.images_albums66)]
        Cost = 18,
        [UIImage(Common.Images.ImagesType.images_cost_note)]
        FreeCost = 19,
        [UIImage(Common.Images.ImagesType.page_text_image)]
        Text = 20,
    }
}
