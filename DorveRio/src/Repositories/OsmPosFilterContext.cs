/*
 * Holds filter settings for position lists. SearchNumber gives an exact position-number match in
 * ApplyFilter, and SearchFields tells BoqPosRepository.Search which fields the words are matched
 * against.
 */
using System.Linq;
using DorveRio.Do;
using Calnotor.ERP.Shared;

namespace DorveRio.Repositories
{
	public class OsmPosFilterContext : ListFilter<boq_pos>
	{
		public string SearchNumber;
		/// <summary>
		/// The default All makes BoqPosRepository.Search match words against the number and both
		/// text ids.
		/// </summary>
		public ArticleSearchFields SearchFields = ArticleSearchFields.All;

		public override IQueryable<boq_pos> ApplyFilter(IQueryable<boq_pos> query)
		{
			if (!string.IsNullOrEmpty(SearchNumber))
			{
				query = query.Where(b => b.pos_number == SearchNumber);
			}
			return query;
		}
	}
}
