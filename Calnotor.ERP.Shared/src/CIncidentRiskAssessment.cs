/*
 * Two risk assessment states, NotRequired (0, also the default) and Handled (1), each with a
 * German caption and an image.
 */
using Calnotor.BO;
using Calnotor.BO.Core;


namespace Calnotor.ERP.Shared
{
    [UIImageShowType]
    public enum CIncidentRiskAssessment
    {
        [Translation("Nicht notwendig")]
        [UIImage(Common.Images.ImagesType.cancel)]
        NotRequired = 0,
        [Translation("Durchgeführt")]
        [UIImage(Common.Images.ImagesType.check)]
        Handled = 1
    }
}
