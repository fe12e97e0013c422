/*
 * The severity of a validation result: N for no check, W for warning and E for error, each shown
 * with an image and a German label.
 */
using Calnotor.BO.Core;
using Calnotor.Common.Images;

namespace Calnotor.ERP.Shared
{
  [UIImageShowType]
  public enum ValidationImpactType
  {
    [UIImage(ImagesType.accept), Translation("Keine Prüfung")]
    N,
    [UIImage(ImagesType.exclamation), Translation("Warnung")]
    W,
    [UIImage(ImagesType.error), Translation("Fehler")]
    E
  }
}
