/*
 * Numbers the kinds of Boq position from 0 to 22. They run from Root through Commission, Lot,
 * Group and the collection kinds to single Time, Article, Cost and Text entries. Every member
 * except OsmPos and OsmPause carries an image. Each extra name parses to one of these values.
 */
using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType(Calnotor.BO.Core.UIImageShowType.Method)]
    public enum BoqPosType
    {

        /// <summary>
        /// Root is 0, so an unset BoqPosType field reads as Root.
        /// </summary>
        [UIImage(Common.Images.ImagesType.images_root)]
        Root = 0,
        [UIImage(Common.Images.ImagesType.images_albums)]
        Commission = 1,
        [UIImage(Common.Images.ImagesType.images_album28)]
        Lot = 2,
        // With more than 32 names, Enum.ToString finds a value's name by binary search. The app's
        // other spellings keep the members in value order and stand before or after the original
        // member so that this search lands on the original name; keep it so when adding members.
        Titel = Group,
        /// <summary>
        /// Titel, declared just above by reference to Group, also parses to 3; C# allows this
        /// forward reference inside an enum.
        /// </summary>
        [UIImage(Common.Images.ImagesType.images_album29)]
        Group = 3,
        [UIImage(Common.Images.ImagesType.funnel)]
        Markup = 4,
        PosCollection = Collection,
        [UIImage(Common.Images.ImagesType.images_album30)]
        Collection = 5, // gemischt
        [UIImage(Common.Images.ImagesType.images_album31)]
        GroupPos = 6,
        PosGroup = GroupPos,
        [UIImage(Common.Images.ImagesType.page_text_image)]
        TextCollection = 7,
        /// <summary>
        /// ArticleSet parses to 8 like Set, and ArticleSetFree below parses to 9 like FreeSet.
        /// </summary>
        ArticleSet = Set,
        [UIImage(Common.Images.ImagesType.images_SingleTurnOver)]
        Set = 8,
        [UIImage(Common.Images.ImagesType.images_SingleTurnOverNotOrdered)]
        FreeSet = 9,
        ArticleSetFree = FreeSet,
        [UIImage(Common.Images.ImagesType.images_media_text)]
        TimeCollection = 10,
        [UIImage(Common.Images.ImagesType.images_SingleArticle)]
        ArticleCollection = 11,
        [UIImage(Common.Images.ImagesType.images_albums66)]
        CostCollection = 12,
        [UIImage(Common.Images.ImagesType.images_SingleTurnOver)]
        SetCollection = 13,
        /// <summary>
        /// SheetTime and Hour, and after Time also ArticleTime, Empl_Int and BDYPosDetail, all
        /// parse to 14.
        /// </summary>
        SheetTime = Time,
        Hour = Time,
        [UIImage(Common.Images.ImagesType.images_media_text)]
        Time = 14,
        ArticleTime = Time,
        Empl_Int = Time,
        BDYPosDetail = Time,
        /// <summary>
        /// SheetTimeFree, HourAdd, TimeFlowActivity, Empl_Ext and BDYNewPartLabor all parse to 15.
        /// </summary>
        SheetTimeFree = FreeTime,
        [UIImage(Common.Images.ImagesType.images_media_text_note)]
        FreeTime = 15,
        HourAdd = FreeTime,
        TimeFlowActivity = FreeTime,
        Empl_Ext = FreeTime,
        BDYNewPartLabor = FreeTime,
        /// <summary>
        /// normal and sorder parse to 16 like Article; ArticleFree and freesorder parse to 17.
        /// </summary>
        normal = Article,
        [UIImage(Common.Images.ImagesType.images_SingleArticle)]
        Article = 16,
        sorder = Article,
        ArticleFree = FreeArticle,
        [UIImage(Common.Images.ImagesType.images_SingleArticleNotOrdered)]
        FreeArticle = 17,
        freesorder = FreeArticle,
        /// <summary>
        /// PCC parses to 18 and PCCFree to 19.
        /// </summary>
        PCC = Cost,
        [UIImage(Common.Images.ImagesType.images_albums66)]
        Cost = 18,
        [UIImage(Common.Images.ImagesType.images_cost_note)]
        FreeCost = 19,
        PCCFree = FreeCost,
        [UIImage(Common.Images.ImagesType.page_text_image)]
        Text = 20,
        OsmPos = 21,
        OsmPause = 22,
    }
}
