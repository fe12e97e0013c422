using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum ClosedStateType
    {
        Open = 0,
        // The app's other spellings follow the member they name and keep the members in value
        // order; Enum.ToString then still returns the original name.
        open = Open,
        opened = Open,
        offen = Open,
        NormalOpen = Open,
        NotClosed = Open,
        Active = Open,
        No = Open,
        [UIImage(Common.Images.ImagesType.check)]
        Closed = 1,
        closed = Closed,
        CLOSED = Closed,
        abgeschlossen = Closed,
        closed_by_doer = Closed,
        CLOSED_BY_COST_ACCOUNTING = Closed,
        Accepted = Closed,
        Committed = Closed,
        Yes = Closed,
        signatured = Closed
    }
}
