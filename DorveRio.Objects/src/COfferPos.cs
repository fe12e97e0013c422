/*
 * Lists static FieldPropertyInfo descriptors for the members of c_offer_pos, each formed from
 * typeof(c_offer_pos) and the member's nameof string, so member renames surface as compile errors.
 * The descriptors are created on class initialization and share no state.
 */
using DorveRio.Do;
using DorveRio.Objects.Field;

namespace DorveRio.Objects
{
    public static class COfferPos
    {
        public static FieldPropertyInfo Id = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.id));
        public static FieldPropertyInfo Uid = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.uid));
        public static FieldPropertyInfo CompanyId = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.company_id));
        public static FieldPropertyInfo COfferId = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.c_offer_id));
        public static FieldPropertyInfo BoqPosId = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.boq_pos_id));
        public static FieldPropertyInfo Quantity = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.quantity));
        /// <summary>
        /// FinalSalePriceSum and PriceUnit wrap two distinct members; this class computes nothing
        /// from them and only names them.
        /// </summary>
        public static FieldPropertyInfo FinalSalePriceSum = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.final_sale_price_sum));
        public static FieldPropertyInfo PriceUnit = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.price_unit));
        public static FieldPropertyInfo CreateDate = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.create_date));
        public static FieldPropertyInfo CreatorUserId = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.creator_user_id));
        public static FieldPropertyInfo DeleteJournalId = new FieldPropertyInfo(typeof(c_offer_pos), nameof(c_offer_pos.delete_journal_id));
    }
}
