/*
 * Narrows an address_rel query to project, delivery and object relation types when
 * IsPrjDeliveryRelType is set, and otherwise returns the query unchanged.
 */
using System;
using System.Linq;
using Realms;
using Calnotor.ERP.Shared;
using DorveRio.Do;

namespace DorveRio.Repositories
{
	public class AddressRelFilterContext : ListFilter<address_rel>
	{
		// Filter felder
		public bool IsPrjDeliveryRelType = false;

		/// <summary>
		/// Filter Criteria code for{IsPrjDeliveryRelType}
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public override IQueryable<address_rel> ApplyFilter(IQueryable<address_rel> query)
		{
			if (IsPrjDeliveryRelType == true)
			{
				// The enum names are turned into strings first because the query compares them
				// with the stored rel_type_helper text and not with the enum itself.
				string prj_type = AddressRelationType.Project.ToString();
				string del_type = AddressRelationType.Delivery.ToString();
				string obj_type = AddressRelationType.Object.ToString();
				query = query.Where(a => a.rel_type_helper == prj_type|| a.rel_type_helper == del_type|| a.rel_type_helper == obj_type);
			}

			return query;
		}
	}
}
