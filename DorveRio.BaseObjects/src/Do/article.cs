/*
 * Defines an article record stored by Realm. Each stored property reads and writes a private
 * underscore field while the object is unmanaged, and Realm's storage once it is managed. Before
 * the object is added, values live in those fields and setters raise change notifications. When
 * Realm adds the object, the nested helper's CopyToRealm moves the field values into storage,
 * adding linked catalog, unit and journal objects first. Read-only properties build display text
 * from stored values, some through the translation manager, and the enum type is kept as text in
 * type_helper and parsed on each read.
 */
using Realms;
using Realms.Weaving;
using DorveRio.BaseObjects.Base;
using DorveRio.BaseObjects.Translation;
using Calnotor.Common;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Do
{
	/// <summary>
	/// The Woven attribute ties the class to its nested RealmHelper, which Realm uses to create
	/// instances and copy unmanaged values in. No primary key is declared, so id is only an indexed
	/// field and not a Realm key.
	/// </summary>
	[Realms.Preserve(AllMembers = true)]
	[Realms.Woven(typeof(article.RealmHelper))]
	public class article : RealmObject, IPublicTable, ITableWithID
	{
		/// <summary>
		/// Ignored by Realm, so it lives only in memory and CopyToRealm never copies it. Its
		/// internal setter lets only this assembly assign it.
		/// </summary>
		[Ignored]
		public ITableRepository Repository { get; internal set; }

		/// <summary>
		/// Unmanaged reads and writes use _id and raise PropertyChanged. Managed ones go to Realm's
		/// integer column, and the setter itself raises nothing. Every stored property below
		/// follows this same pattern.
		/// </summary>
		private long _id;
		[Realms.Indexed][Realms.Preserve][Realms.WovenProperty]
		public long id { get => IsManaged ? (long)GetRealmIntegerValue<long>("id") : _id; set { if (!IsManaged) { _id = value; RaisePropertyChanged("id"); } else SetRealmIntegerValue<long>("id", value); } }

		/// <summary>
		/// While unmanaged this holds a plain catalog reference. CopyToRealm adds that catalog to
		/// the Realm before linking to it.
		/// </summary>
		private catalog _catalog_id;
		[Realms.Preserve, Realms.WovenProperty]
		public catalog catalog_id { get => IsManaged ? GetObjectValue<catalog>("catalog_id") : _catalog_id; set { if (!IsManaged) { _catalog_id = value; RaisePropertyChanged("catalog_id"); } else SetObjectValue<catalog>("catalog_id", value); } }

		/// <summary>
		/// Not stored itself; the enum is kept as its name in type_helper. Setting null stores an
		/// empty string, since ToString on an empty nullable gives "", which reads back as null.
		/// </summary>
		[Realms.Ignored]
		public ArticleType? type { get => string.IsNullOrEmpty(type_helper) ? (ArticleType?)null : Calnotor.Common.Types.EnumParseName<ArticleType>(type_helper, false); set => type_helper = value.ToString(); }
		/// <summary>
		/// Holds the enum's name, which is what Realm stores and indexes for the type property
		/// above.
		/// </summary>
		private string _type_helper;
		[Realms.Indexed][Realms.Preserve][Realms.WovenProperty]
		public string type_helper { get => IsManaged ? GetStringValue("type_helper") : _type_helper; set { if (!IsManaged) { _type_helper = value; RaisePropertyChanged("type_helper"); } else SetStringValue("type_helper", value); } }

		private string _number;
		[Realms.Indexed][Realms.Preserve][Realms.WovenProperty]
		public string number { get => IsManaged ? GetStringValue("number") : _number; set { if (!IsManaged) { _number = value; RaisePropertyChanged("number"); } else SetStringValue("number", value); } }

		private string _ean;
		[Realms.Preserve, Realms.WovenProperty]
		public string ean { get => IsManaged ? GetStringValue("ean") : _ean; set { if (!IsManaged) { _ean = value; RaisePropertyChanged("ean"); } else SetStringValue("ean", value); } }

		/// <summary>
		/// For Multiple and Variant articles this shows searchkey in place of ean. A null type
		/// matches neither case, so it falls back to ean.
		/// </summary>
		public string ean_label
		{
			get
			{
				return (type == ArticleType.Multiple || type == ArticleType.Variant) ? searchkey : ean;
			}
		}

		/// <summary>
		/// Indexed, like number and the custom fields, so Realm queries that filter on these
		/// columns can use the index.
		/// </summary>
		private string _searchkey;
		[Realms.Indexed][Realms.Preserve][Realms.WovenProperty]
		public string searchkey { get => IsManaged ? GetStringValue("searchkey") : _searchkey; set { if (!IsManaged) { _searchkey = value; RaisePropertyChanged("searchkey"); } else SetStringValue("searchkey", value); } }

		private string _custom_number;
		[Realms.Indexed][Realms.Preserve][Realms.WovenProperty]
		public string custom_number { get => IsManaged ? GetStringValue("custom_number") : _custom_number; set { if (!IsManaged) { _custom_number = value; RaisePropertyChanged("custom_number"); } else SetStringValue("custom_number", value); } }

		private string _custom_searchkey;
		[Realms.Indexed][Realms.Preserve][Realms.WovenProperty]
		public string custom_searchkey { get => IsManaged ? GetStringValue("custom_searchkey") : _custom_searchkey; set { if (!IsManaged) { _custom_searchkey = value; RaisePropertyChanged("custom_searchkey"); } else SetStringValue("custom_searchkey", value); } }

		/// <summary>
		/// Starts from number and appends each non-empty value among searchkey, custom_number and
		/// custom_searchkey, in that order, after " / ". For example, number "A1", empty searchkey,
		/// custom_number "C7" and null custom_searchkey give "A1 / C7". A null number with
		/// searchkey "S" gives " / S".
		/// </summary>
		public string number_searchkey_label
		{
			get
			{
				string x = number;
				if (!string.IsNullOrEmpty(searchkey))
				{
					x += " / " + searchkey;
				}
				if (!string.IsNullOrEmpty(custom_number))
				{
					x += " / " + custom_number;
				}
				if (!string.IsNullOrEmpty(custom_searchkey))
				{
					x += " / " + custom_searchkey;
				}
				return x;
			}
		}

		private bool _is_in_stock;
		[Realms.Preserve, Realms.WovenProperty]
		public bool is_in_stock { get => IsManaged ? GetBooleanValue("is_in_stock") : _is_in_stock; set { if (!IsManaged) { _is_in_stock = value; RaisePropertyChanged("is_in_stock"); } else SetBooleanValue("is_in_stock", value); } }

		/// <summary>
		/// Gives the translated Yes or No text for is_in_stock.
		/// </summary>
		public string is_in_stock_helper
		{
			get
			{
				return is_in_stock ? TranslationManager.GetTranslation(TranslationType.Control_Output_Yes) : TranslationManager.GetTranslation(TranslationType.Control_Output_No);
			}
		}

		private string _manufacturer;
		[Realms.Preserve, Realms.WovenProperty]
		public string manufacturer { get => IsManaged ? GetStringValue("manufacturer") : _manufacturer; set { if (!IsManaged) { _manufacturer = value; RaisePropertyChanged("manufacturer"); } else SetStringValue("manufacturer", value); } }

		private article_unit _article_unit_id;
		[Realms.Preserve, Realms.WovenProperty]
		public article_unit article_unit_id { get => IsManaged ? GetObjectValue<article_unit>("article_unit_id") : _article_unit_id; set { if (!IsManaged) { _article_unit_id = value; RaisePropertyChanged("article_unit_id"); } else SetObjectValue<article_unit>("article_unit_id", value); } }

		/// <summary>
		/// Realm reads this as an integer column, and the getter casts the result back to int.
		/// </summary>
		private int _price_unit;
		[Realms.Preserve, Realms.WovenProperty]
		public int price_unit { get => IsManaged ? (int)GetRealmIntegerValue<int>("price_unit") : _price_unit; set { if (!IsManaged) { _price_unit = value; RaisePropertyChanged("price_unit"); } else SetRealmIntegerValue<int>("price_unit", value); } }

		private string _rich_text_id1;
		[Realms.Indexed][Realms.Preserve][Realms.WovenProperty]
		public string rich_text_id1 { get => IsManaged ? GetStringValue("rich_text_id1") : _rich_text_id1; set { if (!IsManaged) { _rich_text_id1 = value; RaisePropertyChanged("rich_text_id1"); } else SetStringValue("rich_text_id1", value); } }

		private string _rich_text_id2;
		[Realms.Preserve, Realms.WovenProperty]
		public string rich_text_id2 { get => IsManaged ? GetStringValue("rich_text_id2") : _rich_text_id2; set { if (!IsManaged) { _rich_text_id2 = value; RaisePropertyChanged("rich_text_id2"); } else SetStringValue("rich_text_id2", value); } }

		private string _rich_text_id3;
		[Realms.Preserve, Realms.WovenProperty]
		public string rich_text_id3 { get => IsManaged ? GetStringValue("rich_text_id3") : _rich_text_id3; set { if (!IsManaged) { _rich_text_id3 = value; RaisePropertyChanged("rich_text_id3"); } else SetStringValue("rich_text_id3", value); } }

		private string _custom_rich_text_id;
		[Realms.Preserve, Realms.WovenProperty]
		public string custom_rich_text_id { get => IsManaged ? GetStringValue("custom_rich_text_id") : _custom_rich_text_id; set { if (!IsManaged) { _custom_rich_text_id = value; RaisePropertyChanged("custom_rich_text_id"); } else SetStringValue("custom_rich_text_id", value); } }

		private string _custom_rich_text_id2;
		[Realms.Preserve, Realms.WovenProperty]
		public string custom_rich_text_id2 { get => IsManaged ? GetStringValue("custom_rich_text_id2") : _custom_rich_text_id2; set { if (!IsManaged) { _custom_rich_text_id2 = value; RaisePropertyChanged("custom_rich_text_id2"); } else SetStringValue("custom_rich_text_id2", value); } }

		/// <summary>
		/// Each price is stored as a double column. An unmanaged default of 0 is skipped when
		/// CopyToRealm runs with skipDefaults.
		/// </summary>
		private double _buy_price;
		[Realms.Preserve, Realms.WovenProperty]
		public double buy_price { get => IsManaged ? GetDoubleValue("buy_price") : _buy_price; set { if (!IsManaged) { _buy_price = value; RaisePropertyChanged("buy_price"); } else SetDoubleValue("buy_price", value); } }

		private double _sale_price;
		[Realms.Preserve, Realms.WovenProperty]
		public double sale_price { get => IsManaged ? GetDoubleValue("sale_price") : _sale_price; set { if (!IsManaged) { _sale_price = value; RaisePropertyChanged("sale_price"); } else SetDoubleValue("sale_price", value); } }

		private double _sale_list_price;
		[Realms.Preserve, Realms.WovenProperty]
		public double sale_list_price { get => IsManaged ? GetDoubleValue("sale_list_price") : _sale_list_price; set { if (!IsManaged) { _sale_list_price = value; RaisePropertyChanged("sale_list_price"); } else SetDoubleValue("sale_list_price", value); } }

		private double _gross_unit_sale_price;
		[Realms.Preserve, Realms.WovenProperty]
		public double gross_unit_sale_price { get => IsManaged ? GetDoubleValue("gross_unit_sale_price") : _gross_unit_sale_price; set { if (!IsManaged) { _gross_unit_sale_price = value; RaisePropertyChanged("gross_unit_sale_price"); } else SetDoubleValue("gross_unit_sale_price", value); } }

		private bool _is_favourite;
		[Realms.Preserve, Realms.WovenProperty]
		public bool is_favourite { get => IsManaged ? GetBooleanValue("is_favourite") : _is_favourite; set { if (!IsManaged) { _is_favourite = value; RaisePropertyChanged("is_favourite"); } else SetBooleanValue("is_favourite", value); } }

		/// <summary>
		/// Combines the translated favourite text with the translated in-stock text. A newline is
		/// placed between them only when both apply. Favourite and in stock gives the two texts on
		/// two lines, in stock alone gives just the in-stock text, and neither gives an empty
		/// string.
		/// </summary>
		public string favourite_format
		{
			get
			{
				string f = is_favourite ? TranslationManager.GetTranslation(TranslationType.Control_Output_Favourite) : string.Empty;
				string output = f;
				output = f;
				if (is_in_stock)
				{
					output += is_favourite ? "\n" + TranslationManager.GetTranslation(TranslationType.Filter_Article_InStock) : TranslationManager.GetTranslation(TranslationType.Filter_Article_InStock);
				}
				return output;
			}
		}

		private bool _is_blocked;
		[Realms.Preserve, Realms.WovenProperty]
		public bool is_blocked { get => IsManaged ? GetBooleanValue("is_blocked") : _is_blocked; set { if (!IsManaged) { _is_blocked = value; RaisePropertyChanged("is_blocked"); } else SetBooleanValue("is_blocked", value); } }

		private bool _is_disabled;
		[Realms.Preserve, Realms.WovenProperty]
		public bool is_disabled { get => IsManaged ? GetBooleanValue("is_disabled") : _is_disabled; set { if (!IsManaged) { _is_disabled = value; RaisePropertyChanged("is_disabled"); } else SetBooleanValue("is_disabled", value); } }

		private bool _ident_number_required;
		[Realms.Preserve, Realms.WovenProperty]
		public bool ident_number_required { get => IsManaged ? GetBooleanValue("ident_number_required") : _ident_number_required; set { if (!IsManaged) { _ident_number_required = value; RaisePropertyChanged("ident_number_required"); } else SetBooleanValue("ident_number_required", value); } }
		/// <summary>
		/// Link to a delete_journal record, handled in CopyToRealm like the other object links: the
		/// journal is added first, then linked.
		/// </summary>
		private delete_journal _delete_journal_id;
		[Realms.Preserve, Realms.WovenProperty]
		public delete_journal delete_journal_id { get => IsManaged ? GetObjectValue<delete_journal>("delete_journal_id") : _delete_journal_id; set { if (!IsManaged) { _delete_journal_id = value; RaisePropertyChanged("delete_journal_id"); } else SetObjectValue<delete_journal>("delete_journal_id", value); } }

		/// <summary>
		/// Realm builds objects through this parameterless constructor, which CreateInstance calls.
		/// Preserve keeps the linker from stripping it.
		/// </summary>
		[Realms.Preserve]
		public article()
		{
		}

		private class RealmHelper : IRealmObjectHelper
		{
			/// <summary>
			/// Returns a fresh unmanaged article for Realm to bind to storage.
			/// </summary>
			public RealmObject CreateInstance()
			{
				return new article();
			}

			/// <summary>
			/// Runs once the instance is attached to a Realm, so IsManaged is true and every setter
			/// writes to storage. The underscore fields still hold the values set before the add.
			/// </summary>
			[Realms.Preserve]
			public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
				article item = (article)instance;
				// With skipDefaults set, a field still at its default (0, null or false) is not
				// written, so storage keeps its own default. For example, _price_unit of 0 leaves
				// price_unit unwritten. Without skipDefaults, every value is written.
				if (!skipDefaults || item._id != 0L) item.id = item._id;
				// A linked catalog is added to the Realm with the same update flag before being
				// assigned. The assignment always runs, even for null, because links are not
				// subject to skipDefaults.
				if (item._catalog_id != null) item.Realm.Add<catalog>(item._catalog_id, update);
				item.catalog_id = item._catalog_id;
				if (!skipDefaults || item._type_helper != null) item.type_helper = item._type_helper;
				if (!skipDefaults || item._number != null) item.number = item._number;
				if (!skipDefaults || item._ean != null) item.ean = item._ean;
				if (!skipDefaults || item._searchkey != null) item.searchkey = item._searchkey;
				if (!skipDefaults || item._custom_number != null) item.custom_number = item._custom_number;
				if (!skipDefaults || item._custom_searchkey != null) item.custom_searchkey = item._custom_searchkey;
				if (!skipDefaults || item._is_in_stock) item.is_in_stock = item._is_in_stock;
				if (!skipDefaults || item._manufacturer != null) item.manufacturer = item._manufacturer;
				// Same add-then-link order as the catalog link, applied to the article unit.
				if (item._article_unit_id != null) item.Realm.Add<article_unit>(item._article_unit_id, update);
				item.article_unit_id = item._article_unit_id;
				if (!skipDefaults || item._price_unit != 0) item.price_unit = item._price_unit;
				if (!skipDefaults || item._rich_text_id1 != null) item.rich_text_id1 = item._rich_text_id1;
				if (!skipDefaults || item._rich_text_id2 != null) item.rich_text_id2 = item._rich_text_id2;
				if (!skipDefaults || item._rich_text_id3 != null) item.rich_text_id3 = item._rich_text_id3;
				if (!skipDefaults || item._custom_rich_text_id != null) item.custom_rich_text_id = item._custom_rich_text_id;
				if (!skipDefaults || item._custom_rich_text_id2 != null) item.custom_rich_text_id2 = item._custom_rich_text_id2;
				if (!skipDefaults || item._buy_price != 0d) item.buy_price = item._buy_price;
				if (!skipDefaults || item._sale_price != 0d) item.sale_price = item._sale_price;
				if (!skipDefaults || item._sale_list_price != 0d) item.sale_list_price = item._sale_list_price;
				if (!skipDefaults || item._gross_unit_sale_price != 0d) item.gross_unit_sale_price = item._gross_unit_sale_price;
				if (!skipDefaults || item._is_favourite) item.is_favourite = item._is_favourite;
				if (!skipDefaults || item._is_blocked) item.is_blocked = item._is_blocked;
				if (!skipDefaults || item._is_disabled) item.is_disabled = item._is_disabled;
				if (!skipDefaults || item._ident_number_required) item.ident_number_required = item._ident_number_required;
				// The journal link follows the same order, and a null journal is still written as
				// an empty link.
				if (item._delete_journal_id != null) item.Realm.Add<delete_journal>(item._delete_journal_id, update);
				item.delete_journal_id = item._delete_journal_id;
			}

			/// <summary>
			/// Reports no primary key value: value is set to null and false is returned, which
			/// matches the class declaring no primary key.
			/// </summary>
			[Realms.Preserve]
			public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
				value = null;
				return false;
			}

			/// <summary>
			/// Preserved so the linker keeps this constructor for Realm to instantiate the helper.
			/// </summary>
			[Realms.Preserve]
			public RealmHelper()
			{
			}
		}
	}
}
