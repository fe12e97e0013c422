using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
  /// <summary>
  /// Members 0 to 3 are employee types and 4 to 6 are customer types; the comments above each
  /// member name its meaning.
  /// </summary>
  public enum OvertimeTypeBuiltinType
  {
    //Überstunden periodisiert
    Employee1,
    //Überstunden periodisiert Gutschriftsstunden
    Employee2, 
    //Zeitausgleich mit 50%
    Employee3, 
    //Zeitausgleich mit 100%
    Employee4, 
    //Überstunden
    Customer1, 
    //Überstuden periodisiert
    Customer2,
    //Überstuden periodisiert Gutschriftsstunden
    Customer3,
    // Surcharge types of the demo data: employee overtime and surcharges 1-3, customer 25/50/100%
    overtime,
    overtime_surcharge_1,
    overtime_surcharge_2,
    overtime_surcharge_3,
    surcharge_25,
    surcharge_50,
    surcharge_100
  }
}
