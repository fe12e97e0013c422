/*
 * Shipment modes valued 0 to 3; PickUp equals Collection, and Empty equals None.
 */
namespace Calnotor.ERP.Shared
{
  public enum ModeOfShipmentType
  {
    Delivery, Collection, Way,
    None,
    PickUp = Collection, Empty = None
  }
}
