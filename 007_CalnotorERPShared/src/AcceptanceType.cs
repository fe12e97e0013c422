using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    /// <summary>
    /// The Translation attribute gives the display text and UIImage the icon; Unknown has no icon.
    /// </summary>
    [UIImageShowType]
    public enum AcceptanceType
    {
        [Translation("Unbestätigt")]
        Unknown = 0,
        [Translation("Beauftragt")]
        [UIImage(Common.Images.ImagesType.check)]
        Accepted = 1,
        [Translation("Storniert / Abgelehnt")]
        [UIImage(Common.Images.ImagesType.cancel)]
        Rejected = 2
    }
}
