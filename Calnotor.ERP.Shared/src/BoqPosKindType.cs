/*
 * Flag values for the kind of a Boq position, with German captions and images. Only Normal,
 * Alternate and Provisional hold single bits (1, 2 and 4). No member is 0, so
 * default(BoqPosKindType) has no name.
 */
using System;
using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [Flags]
    [UIImageShowType(Calnotor.BO.Core.UIImageShowType.Method)]
    public enum BoqPosKindType
    {
        [Translation("Normal")]
        Normal = 1,
        [Translation("Alternativ")]
        [UIImage(Common.Images.ImagesType.arrows_divide)]
        Alternate = 2,
        [Translation("Eventual/Mehrpreis")]
        [UIImage(Common.Images.ImagesType.arrow_divide)]
        Provisional = 4,

        /// <summary>
        /// 9 is bit 8 plus Normal's bit 1, so HasFlag(Normal) is true for it.
        /// </summary>
        [Translation("Eventual (Gesamtsumme berechnet)")]
        [UIImage(Common.Images.ImagesType.arrow_divide_sum)]
        ProvisionalWithTotal = 9,

        // Für Polier Listen Sonderfall zeigen alle Einzelpreise + Summe der Einzelpreise
        [Translation("Einzelpreis")]
        [UIImage(Common.Images.ImagesType.arrows_divide_single)]
        SinglePrice = 20,

        /// <summary>
        /// 6 is Alternate | Provisional, so HasFlag gives true for either of them.
        /// </summary>
        [UIImage(Common.Images.ImagesType.arrows_divide)]
        AlternateAndProvisional = 6,
        /// <summary>
        /// 10 is bit 8 plus Alternate's bit 2, so HasFlag(Alternate) is true for it.
        /// </summary>
        [UIImage(Common.Images.ImagesType.arrows_divide)]
        AlternateAndProvisionalWithTotal = 10
    }
}
