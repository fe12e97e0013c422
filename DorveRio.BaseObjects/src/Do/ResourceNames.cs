/*
 * Turns a string of resource ids into display text for scheduler resources. Each id is looked up
 * through the shared static repository, which must be set before either method is called.
 */
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;
using System.Linq;
using System.Text;

namespace DorveRio.Do
{
	public static class ResourceNames
	{
		public static ITableRepository Repository;

		public static string GetResourceNames(string resourceIds)
		{
			IdCommaTextList t = new IdCommaTextList(resourceIds);

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < t.GetItems().Count; i++)
			{
				long r_id = t.GetItems()[i];

				// Ids with no matching resource, or with an empty name, are skipped, so no stray
				// separator is written.
				var res = Repository.All<scheduler_resource>().FirstOrDefault(r => r.id == r_id);

				var resName = res?.name;

				if(!string.IsNullOrEmpty(resName))
				{
					if(sb.Length > 0)
					{
						sb.Append(", ");
					}
					sb.Append(resName);
				}
			}

			return sb.ToString();
		}

		public static string GetResourceFullNames(string resourceIds)
		{
			IdCommaTextList t = new IdCommaTextList(resourceIds);

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < t.GetItems().Count; i++)
			{
				long r_id = t.GetItems()[i];

				var res = Repository.All<scheduler_resource>().FirstOrDefault(r => r.id == r_id);

				if(res != null)
				{
					string resName = string.Empty;

					// When an owner address is linked, its full name is used. If that address is
					// not found or its name is empty, the resource is skipped and does not fall
					// back to its own name.
					if (res.owner_address_id != null)
					{
						long addr_id = res.owner_address_id.id;
						var owner_addrs = Repository.All<address>().FirstOrDefault(a => a.id == addr_id);
						resName = owner_addrs?.full_name;
					}
					else
					{
						resName = res.name;
					}

					if (!string.IsNullOrEmpty(resName))
					{
						if (sb.Length > 0)
						{
							sb.Append("\n");
						}
						sb.Append(resName);
					}
				}
			}

			return sb.ToString();
		}

	}
}
