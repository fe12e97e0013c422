/*
 * Holds one bill-of-quantities position as a Realm-persisted record and derives the values a view
 * needs to show it. Enum-valued fields are stored as string helper columns, and [Ignored] typed
 * properties parse those strings on every read and write enum names back on every set. The display
 * properties pass the parsed pos_type or pos_kind to PosTypeInfo, which maps them to translated
 * names, image file names and a font color. A position links to other positions through
 * parent_boq_pos_id and base_boq_pos_id.
 */
using Realms;
using System;
using Calnotor.TableObjects;
using static Calnotor.Common.Types;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Base;
using DorveRio.BaseObjects.Translation;

namespace DorveRio.Do
{
	public class boq_pos : RealmObject, ICompanyTable, ITableWithID, ITableObject, ITableWithNew, IEditableTable
	{
		/// <summary>
		/// [Ignored] keeps the repository out of the Realm schema, and the internal setter limits
		/// assignment to code in this assembly.
		/// </summary>
		[Ignored]
		public ITableRepository Repository { get; internal set; }

		[Indexed]
		public long id { get; set; }

		[Indexed]
		public string uid { get; set; }

		public company company_id { get; set; }

		/// <summary>
		/// Links to another record of this same class, so positions can reference each other.
		/// </summary>
		public boq_pos parent_boq_pos_id { get; set; }

		public boq boq_id { get; set; }

		public int order_nr { get; set; }

		[Indexed]
		public string pos_number { get; set; }

		/// <summary>
		/// A new record starts with an empty type string and the Normal kind; pos_type and pos_kind
		/// parse whatever string is stored in these two columns.
		/// </summary>
		public string pos_type_helper { get; set; } = string.Empty;
		public string pos_kind_helper { get; set; } = BoqPosKindType.Normal.ToString();

		/// <summary>
		/// Compares the raw stored string instead of parsing it, and is true only for Provisional
		/// or Alternate, the two kinds for which GetPosKindImage returns a non-empty file name.
		/// </summary>
		public bool pos_kind_visible
		{
			get
			{
				return pos_kind_helper == BoqPosKindType.Provisional.ToString() || pos_kind_helper == BoqPosKindType.Alternate.ToString();
			}
		}

		public string pos_type_font_color
		{
			get
			{
				return PosTypeInfo.GetPosTypeFontColor(this.pos_type);
			}
		}

		public string pos_type_image
		{
			get
			{
				return PosTypeInfo.GetPosTypeImage(this.pos_type);
			}
		}

		public string pos_kind_image
		{
			get
			{
				return PosTypeInfo.GetPosKindImage(this.pos_kind);
			}
		}

		public string pos_number_type_image
		{
			get
			{
				return PosTypeInfo.GetPosNumberTypeImg(this.pos_type);
			}
		}

		/// <summary>
		/// Setting BoqPosType.Article stores "Article" in pos_type_helper, and the getter parses
		/// that string back on each read.
		/// </summary>
		[Ignored]
		public BoqPosType pos_type
		{
			get
			{
				return Calnotor.Common.Types.EnumParseName<BoqPosType>(this.pos_type_helper, false);
			}
			set
			{
				pos_type_helper = value.ToString();
			}
		}

		public string pos_type_name
		{
			get
			{
				return PosTypeInfo.GetPosTypeName(pos_type);
			}
		}

		[Ignored]
		public BoqPosKindType pos_kind
		{
			get
			{
				return Calnotor.Common.Types.EnumParseName<BoqPosKindType>(this.pos_kind_helper, false);
			}
			set
			{
				pos_kind_helper = value.ToString();
			}
		}

		[Ignored]
		public ClosedStateType closed_state
		{
			get
			{
				return Calnotor.Common.Types.EnumParseName<ClosedStateType>(this.closed_state_helper, false);
			}
			set
			{
				closed_state_helper = value.ToString();
			}
		}

		/// <summary>
		/// Has no initializer, unlike the other two helpers, so it stays null on a new record until
		/// closed_state is assigned.
		/// </summary>
		public string closed_state_helper { get; set; }

		public bool is_sub_pos { get; set; }

		public boq_pos base_boq_pos_id { get; set; }

		public string src_pos_ref_db { get; set; }

		public string src_pos_ref_table { get; set; }

		public string commission_ref_db { get; set; }

		public string commission_ref_table { get; set; }

		public article article_id { get; set; }

		public double quantity { get; set; }

		public article_unit article_unit_id { get; set; }

		[Indexed]
		public string short_rich_text_id { get; set; }

		[Indexed]
		public string long_rich_text_id { get; set; }

		public string note { get; set; }

		public string external_pos_number { get; set; }

		public string joined_pos_number { get; set; }

		public article_work_tag article_work_tag_id { get; set; }

		public bool assignment_ok { get; set; }

		public DateTimeOffset create_date { get; set; }

		public user creator_user_id { get; set; }

		public DateTimeOffset app_modified_date { get; set; }

		public delete_journal delete_journal_id { get; set; }
	}

	public static class PosTypeInfo
	{
		/// <summary>
		/// Only the six article, set and time types have translations; any other type, such as
		/// Titel, returns its enum name, here "Titel".
		/// </summary>
		public static string GetPosTypeName(BoqPosType typeType)
		{
			switch (typeType)
			{
				case BoqPosType.Article:
					return TranslationManager.GetTranslation(TranslationType.BoqPosPage_Article);
				case BoqPosType.ArticleFree:
					return TranslationManager.GetTranslation(TranslationType.BoqPosPage_FreeArticle);
				case BoqPosType.ArticleSet:
					return TranslationManager.GetTranslation(TranslationType.BoqPosPage_Set);
				case BoqPosType.ArticleSetFree:
					return TranslationManager.GetTranslation(TranslationType.BoqPosPage_FreeSet);
				case BoqPosType.SheetTime:
					return TranslationManager.GetTranslation(TranslationType.BoqPosPage_Time);
				case BoqPosType.SheetTimeFree:
					return TranslationManager.GetTranslation(TranslationType.BoqPosPage_FreeTime);
				default:
					return typeType.ToString();
			}

		}

		/// <summary>
		/// Types not listed fall back to the same image as Article.
		/// </summary>
		public static string GetPosTypeImage(BoqPosType typeType)
		{
			switch (typeType)
			{
				case BoqPosType.Text:
					return "control_pos_los.png";
				case BoqPosType.Titel:
					return "control_pos_titel.png";
				case BoqPosType.PosGroup:
					return "control_pos_group_pos.png";
				case BoqPosType.PosCollection:
					return "control_pos_collection.png";
				case BoqPosType.Article:
					return "control_article.png";
				case BoqPosType.ArticleFree:
					return "control_freearticle.png";
				case BoqPosType.ArticleSet:
					return "control_articleset.png";
				case BoqPosType.ArticleSetFree:
					return "control_freearticleset.png";
				case BoqPosType.SheetTime:
					return "control_articletime.png";
				case BoqPosType.SheetTimeFree:
					return "control_freearticletime.png";
				case BoqPosType.PCC:
					return "control_poscost.png";
				case BoqPosType.PCCFree:
					return "control_freecost.png";
				default:
					return "control_article.png";
			}
		}

		/// <summary>
		/// Normal and any other kind return an empty string, meaning no kind image.
		/// </summary>
		public static string GetPosKindImage(BoqPosKindType kindType)
		{
			switch (kindType)
			{
				case BoqPosKindType.Provisional:
					return "control_pos_kind_a.png";
				case BoqPosKindType.Alternate:
					return "control_pos_kind_e.png";
				default:
					return "";
			}
		}

		/// <summary>
		/// The structural types Text, Titel, PosGroup and PosCollection get blue; every other type
		/// gets black.
		/// </summary>
		public static string GetPosTypeFontColor(BoqPosType typeType)
		{
			if (
				typeType == BoqPosType.Text
				|| typeType == BoqPosType.Titel
				|| typeType == BoqPosType.Titel
				|| typeType == BoqPosType.PosGroup
				|| typeType == BoqPosType.PosCollection
			)
				return "#3287FF";

			return "#000000";
		}

		/// <summary>
		/// Uses the same four structural types as GetPosTypeFontColor; all other types get an empty
		/// string and thus no number image.
		/// </summary>
		public static string GetPosNumberTypeImg(BoqPosType typeType)
		{
			if (
				typeType == BoqPosType.Text
				|| typeType == BoqPosType.Titel
				|| typeType == BoqPosType.Titel
				|| typeType == BoqPosType.PosGroup
				|| typeType == BoqPosType.PosCollection
			)
				return "control_next_color2.png";

			return string.Empty;
		}
	}
}
