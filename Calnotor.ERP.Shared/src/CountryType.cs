/*
 * Numbers country codes from AE = 0 to US = 32, each with its flag image; Germany is the only
 * extra name. Code that keeps the number rather than the name depends on these values never
 * shifting, so new codes go after US.
 */
using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum CountryType
    {
        /// <summary>
        /// AE is 0, so default(CountryType) and any unset field read as AE.
        /// </summary>
        [UIImage(Common.Images.ImagesType.flag_AE)]
        AE = 0,
        [UIImage(Common.Images.ImagesType.flag_AT)]
        AT = 1,
        [UIImage(Common.Images.ImagesType.flag_BE)]
        BE = 2,
        [UIImage(Common.Images.ImagesType.flag_BG)]
        BG = 3,
        [UIImage(Common.Images.ImagesType.flag_CH)]
        CH = 4,
        [UIImage(Common.Images.ImagesType.flag_CZ)]
        CZ = 5,
        // The app's name for DE; with more than 32 names ToString finds a name by binary search,
        // which lands on DE when Germany stands before it.
        Germany = DE,
        /// <summary>
        /// Enum.Parse gives 6 for both "Germany" and "DE". The 33 codes plus Germany make 34 names,
        /// more than the 32 the comment above refers to.
        /// </summary>
        [UIImage(Common.Images.ImagesType.flag_DE)]
        DE = 6,
        [UIImage(Common.Images.ImagesType.flag_DK)]
        DK = 7,
        [UIImage(Common.Images.ImagesType.flag_ES)]
        ES = 8,
        [UIImage(Common.Images.ImagesType.flag_FR)]
        FR = 9,
        [UIImage(Common.Images.ImagesType.flag_GB)]
        GB = 10,
        [UIImage(Common.Images.ImagesType.flag_GR)]
        GR = 11,
        /// <summary>
        /// UA is 12, between GR and HR, so the values do not follow the alphabetical order of the
        /// codes; compare by value, not by name order.
        /// </summary>
        [UIImage(Common.Images.ImagesType.flag_UA)]
        UA = 12,
        [UIImage(Common.Images.ImagesType.flag_HR)]
        HR = 13,
        [UIImage(Common.Images.ImagesType.flag_HU)]
        HU = 14,
        [UIImage(Common.Images.ImagesType.flag_IE)]
        IE = 15,
        [UIImage(Common.Images.ImagesType.flag_IS)]
        IS = 16,
        [UIImage(Common.Images.ImagesType.flag_IT)]
        IT = 17,
        [UIImage(Common.Images.ImagesType.flag_LI)]
        LI = 18,
        [UIImage(Common.Images.ImagesType.flag_LT)]
        LT = 19,
        [UIImage(Common.Images.ImagesType.flag_LU)]
        LU = 20,
        [UIImage(Common.Images.ImagesType.flag_LV)]
        LV = 21,
        [UIImage(Common.Images.ImagesType.flag_NL)]
        NL = 22,
        [UIImage(Common.Images.ImagesType.flag_NO)]
        NO = 23,
        [UIImage(Common.Images.ImagesType.flag_PL)]
        PL = 24,
        [UIImage(Common.Images.ImagesType.flag_PT)]
        PT = 25,
        [UIImage(Common.Images.ImagesType.flag_RU)]
        RU = 26,
        [UIImage(Common.Images.ImagesType.flag_RO)]
        RO = 27,
        [UIImage(Common.Images.ImagesType.flag_SE)]
        SE = 28,
        [UIImage(Common.Images.ImagesType.flag_SI)]
        SI = 29,
        [UIImage(Common.Images.ImagesType.flag_SK)]
        SK = 30,
        [UIImage(Common.Images.ImagesType.flag_TR)]
        TR = 31,
        /// <summary>
        /// US is the highest value; casting any int outside 0 to 32 gives an unnamed value whose
        /// ToString is the bare number.
        /// </summary>
        [UIImage(Common.Images.ImagesType.flag_US)]
        US = 32,
    }
}
