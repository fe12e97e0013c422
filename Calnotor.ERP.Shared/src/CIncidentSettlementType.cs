using Calnotor.BO;
using Calnotor.BO.Core;

namespace Calnotor.ERP.Shared
{
    /// <summary>
    /// 0 (Boq) is the default for a settlement type that has not been set.
    /// </summary>
    public enum CIncidentSettlementType
    {
        [Translation("LV / Aufmaß / Leistung")]
        Boq = 0,
        [Translation("Pauschal")]
        LumpSum = 1,
        [Translation("Regie / Stunden / Material")]
        ByExpense = 2,
        Member = 3,
        ForeignBudget = 4,

        // Unknown is the unset default; Helper is settled by expense
        Unknown = Boq,
        Helper = ByExpense,
    }
}
