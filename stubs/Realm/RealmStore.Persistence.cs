// Part of the Realm .NET database stand-in: snapshots of the store (for rollback) and the database
// file, a JSON document of the stored properties of every row, with links as table and row numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Realms
{
	internal sealed partial class RealmStore
	{
		private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

		private sealed class Snapshot
		{
			public ulong SchemaVersion;
			public List<KeyValuePair<Type, RealmObject[]>> Tables = new List<KeyValuePair<Type, RealmObject[]>>();
			/// <summary>Per row the values of RealmTypeInfo.Properties; lists as arrays of rows.</summary>
			public Dictionary<RealmObject, object[]> Values = new Dictionary<RealmObject, object[]>();
		}

		private Snapshot TakeSnapshot()
		{
			var snapshot = new Snapshot { SchemaVersion = SchemaVersion };
			foreach (var table in m_Tables)
			{
				var properties = RealmTypeInfo.Get(table.Key).Properties;
				snapshot.Tables.Add(new KeyValuePair<Type, RealmObject[]>(table.Key, table.Value.ToArray()));
				foreach (var row in table.Value)
				{
					var values = new object[properties.Length];
					for (int i = 0; i < properties.Length; i++)
					{
						object value = properties[i].Get(row);
						if (value is IRealmList list)
							value = list.Items();
						else if (value is DateTimeOffset date && date.Offset != TimeSpan.Zero)
							properties[i].Set(row, value = date.ToUniversalTime());
						values[i] = value;
					}
					snapshot.Values.Add(row, values);
				}
			}
			return snapshot;
		}

		/// <summary>Whether rows were added or removed or values changed (lists and byte arrays by their items).</summary>
		private static bool Differs(Snapshot before, Snapshot after)
		{
			return before.Values.Count != after.Values.Count || after.Values.Any(row =>
				!before.Values.TryGetValue(row.Key, out object[] values) || !StructuralComparisons.StructuralEqualityComparer.Equals(values, row.Value));
		}

		private void Restore(Snapshot snapshot)
		{
			foreach (var row in m_Tables.Values.SelectMany(rows => rows))
			{
				if (!snapshot.Values.ContainsKey(row))
				{
					row.Store = null;
					row.OwnerRealm = null;
					row.Values = null;
				}
			}
			m_Tables.Clear();
			foreach (var table in snapshot.Tables)
				m_Tables.Add(table.Key, table.Value.ToList());
			foreach (var entry in snapshot.Values)
				SetValues(entry.Key, entry.Value);
			SchemaVersion = snapshot.SchemaVersion;
		}

		/// <summary>Gives a row the values of a snapshot or of the file.</summary>
		private void SetValues(RealmObject row, object[] values)
		{
			var properties = RealmTypeInfo.Get(row.GetType()).Properties;
			var bag = new Dictionary<string, object>();
			for (int i = 0; i < properties.Length; i++)
			{
				var property = properties[i];
				if (property.IsList && property.Woven)
				{
					// The list object is kept: a data class may hold on to it.
					if (!(row.Values != null && row.Values.TryGetValue(property.Name, out object list) && list is IRealmList))
						list = Activator.CreateInstance(typeof(RealmList<>).MakeGenericType(property.LinkType), row);
					((IRealmList)list).Reset((RealmObject[])values[i] ?? new RealmObject[0]);
					bag[property.Name] = list;
				}
				else if (property.Woven)
					bag[property.Name] = values[i];
				else if (!property.IsList)
					property.Info.SetValue(row, values[i]);
			}
			row.Values = bag;
			row.Store = this;
		}

		#region File

		private void Save(Snapshot snapshot)
		{
			var rowIds = new Dictionary<RealmObject, (int Table, int Row)>();
			for (int t = 0; t < snapshot.Tables.Count; t++)
				for (int r = 0; r < snapshot.Tables[t].Value.Length; r++)
					rowIds.Add(snapshot.Tables[t].Value[r], (t, r));

			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
			string temp = Path + ".tmp";
			using (var stream = File.Create(temp))
			using (var writer = new Utf8JsonWriter(stream))
			{
				writer.WriteStartObject();
				writer.WriteNumber("schemaVersion", snapshot.SchemaVersion);
				writer.WriteStartArray("tables");
				foreach (var table in snapshot.Tables)
				{
					var properties = RealmTypeInfo.Get(table.Key).Properties;
					writer.WriteStartObject();
					writer.WriteString("type", table.Key.FullName + ", " + table.Key.Assembly.GetName().Name);
					writer.WriteStartArray("rows");
					foreach (var row in table.Value)
					{
						var values = snapshot.Values[row];
						writer.WriteStartObject();
						for (int i = 0; i < properties.Length; i++)
						{
							writer.WritePropertyName(properties[i].JsonName);
							WriteValue(writer, values[i], rowIds);
						}
						writer.WriteEndObject();
					}
					writer.WriteEndArray();
					writer.WriteEndObject();
				}
				writer.WriteEndArray();
				writer.WriteEndObject();
			}
			File.Move(temp, Path, true);
		}

		private static void WriteValue(Utf8JsonWriter writer, object value, Dictionary<RealmObject, (int Table, int Row)> rowIds)
		{
			switch (value)
			{
				case null:
					writer.WriteNullValue();
					break;
				case RealmObject[] list:
					writer.WriteStartArray();
					foreach (var item in list.Where(rowIds.ContainsKey))
						WriteValue(writer, item, rowIds);
					writer.WriteEndArray();
					break;
				case RealmObject link:
					if (rowIds.TryGetValue(link, out var id))
					{
						writer.WriteStartObject();
						writer.WriteNumber("t", id.Table);
						writer.WriteNumber("r", id.Row);
						writer.WriteEndObject();
					}
					else
						writer.WriteNullValue();
					break;
				case DateTimeOffset date:
					writer.WriteStringValue(date.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));
					break;
				case string text:
					writer.WriteStringValue(text);
					break;
				case bool flag:
					writer.WriteBooleanValue(flag);
					break;
				case long number:
					writer.WriteNumberValue(number);
					break;
				case int number:
					writer.WriteNumberValue(number);
					break;
				case double number when double.IsFinite(number):
					writer.WriteNumberValue(number);
					break;
				default:
					JsonSerializer.Serialize(writer, value, value.GetType(), s_JsonOptions);
					break;
			}
		}

		private void Load(Realm realm)
		{
			if (!File.Exists(Path))
			{
				m_Committed = TakeSnapshot();
				return;
			}
			using (var document = JsonDocument.Parse(File.ReadAllBytes(Path)))
			{
				var root = document.RootElement;
				SchemaVersion = root.GetProperty("schemaVersion").GetUInt64();
				var tables = root.GetProperty("tables").EnumerateArray().ToList();

				// First every row is created, so that links can point to any of them.
				var rows = new RealmObject[tables.Count][];
				var types = new Type[tables.Count];
				for (int t = 0; t < tables.Count; t++)
				{
					var type = types[t] = Type.GetType(tables[t].GetProperty("type").GetString());
					if (type == null)
						continue;
					var info = RealmTypeInfo.Get(type);
					var table = Table(type);
					rows[t] = tables[t].GetProperty("rows").EnumerateArray().Select(_ =>
					{
						var row = info.Helper != null ? info.Helper.CreateInstance() : (RealmObject)Activator.CreateInstance(type, true);
						row.OwnerRealm = realm;
						table.Add(row);
						return row;
					}).ToArray();
				}

				for (int t = 0; t < tables.Count; t++)
				{
					if (rows[t] == null)
						continue;
					var properties = RealmTypeInfo.Get(types[t]).Properties;
					int r = 0;
					foreach (var element in tables[t].GetProperty("rows").EnumerateArray())
					{
						var values = new object[properties.Length];
						for (int i = 0; i < properties.Length; i++)
							if (element.TryGetProperty(properties[i].Name, out JsonElement value))
								values[i] = ReadValue(value, properties[i], rows);
						SetValues(rows[t][r++], values);
					}
				}
			}
			Loaded = true;
			m_Committed = TakeSnapshot();
		}

		private static object ReadValue(JsonElement element, RealmProperty property, RealmObject[][] rows)
		{
			if (element.ValueKind == JsonValueKind.Null)
				return null;
			if (property.IsList)
				return element.EnumerateArray().Select(item => ReadLink(item, rows)).Where(item => item != null).ToArray();
			if (property.LinkType != null)
				return ReadLink(element, rows);
			var type = Nullable.GetUnderlyingType(property.Type) ?? property.Type;
			if (type == typeof(string))
				return element.GetString();
			if (type == typeof(long))
				return element.GetInt64();
			if (type == typeof(bool))
				return element.GetBoolean();
			if (type == typeof(DateTimeOffset))
				return DateTimeOffset.Parse(element.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			return element.Deserialize(type, s_JsonOptions);
		}

		private static RealmObject ReadLink(JsonElement element, RealmObject[][] rows)
		{
			var table = rows[element.GetProperty("t").GetInt32()];
			return table?[element.GetProperty("r").GetInt32()];
		}

		#endregion
	}
}
