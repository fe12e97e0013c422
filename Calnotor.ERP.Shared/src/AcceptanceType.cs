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
        Rejected = 2,

        // Spellings the app reads for a not yet accepted (unconfirmed) state and for Accepted
        ToAccept = Unknown,
        to_accept = Unknown,
        WAITING_FOR_ACCEPTENCE = Unknown,
        NotAccepted = Unknown,
        Open = Unknown,
        Proposed = Unknown,
        None = Unknown,
        accepted = Accepted
    }
}
