/*
 * Three satisfaction levels with emoticon images: Excellent (0, the default), Avarage (1) and Poor
 * (2).
 */
using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum CustomerSatisfactionType
    {
        [UIImage(Common.Images.ImagesType.emoticon_grin)]
        Excellent = 0,
        [UIImage(Common.Images.ImagesType.emoticon_wink)]
        Avarage = 1,
        [UIImage(Common.Images.ImagesType.emoticon_unhappy)]
        Poor = 2
    }
}
