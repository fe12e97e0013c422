using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum ClosedStateType
    {
        Open = 0,
        [UIImage(Common.Images.ImagesType.check)]
        Closed = 1
    }
}
