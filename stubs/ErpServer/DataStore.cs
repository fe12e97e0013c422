// Stand-in for the ERP server the app syncs with: its database. The records of the data file are
// read into the DTO classes of Calnotor.ERP.Shared; pushed records are kept in memory for the
// server's run and get server ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Calnotor.BO.Core;
using Calnotor.BO.Core.DTO;
using Calnotor.ERP.Shared.DTO;
using Calnotor.ERP.Shared.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ErpServer
{
    public class DataStore
    {
#pragma warning disable CS0649 // filled by the JSON reader
        /// <summary>
        /// The data file: device approval, users and the records of each table, keyed by table
        /// name (e.g. "address", "c_incident").
        /// </summary>
        class DataFile
        {
            public string auth_token;
            public bool approve_all;
            public List<string> approved_devices = new List<string>();
            public string min_mobile_version;
            /// <summary>
            /// Monday of the week the dates of the records were written for; at load every date is
            /// moved by whole weeks into the current week.
            /// </summary>
            public DateTime base_date;
            public List<UserLogin> users = new List<UserLogin>();
            public Dictionary<string, JArray> tables = new Dictionary<string, JArray>();
        }
#pragma warning restore CS0649

        class Row
        {
            public DataTransferObject Dto;
            public DateTimeOffset Modified;
        }

        /// <summary>
        /// The device's tables of these types are not ITableWithNew, and matching a saved object
        /// of them by uid throws there; the server leaves them out of SavedObjects.
        /// </summary>
        static readonly HashSet<Type> s_NotReturnedWhenSaved = new HashSet<Type>
        {
            typeof(UserDeviceGpsDto), typeof(ConversationUserDto),
            typeof(TimeFlowSetDto), typeof(TimeFlowPosWorkTagDto),
        };

        // DTO class by table name without underscores, e.g. "cincident" -> CIncidentDto
        static readonly Dictionary<string, Type> s_DtoTypes = typeof(AddressDto).GetTypeInfo().Assembly.ExportedTypes
            .Where(t => !t.GetTypeInfo().IsAbstract && t.GetTypeInfo().IsSubclassOf(typeof(DataTransferObject)) && t.Name.EndsWith("Dto", StringComparison.Ordinal))
            .ToDictionary(t => t.Name.Substring(0, t.Name.Length - 3).ToLowerInvariant());

        readonly DataFile m_Data;
        readonly Dictionary<Type, SortedDictionary<long, Row>> m_Tables = new Dictionary<Type, SortedDictionary<long, Row>>();
        readonly List<string> m_AuthorizedDevices = new List<string>();

        DataStore(DataFile data)
        {
            m_Data = data;
            m_AuthorizedDevices.AddRange(data.approved_devices);
        }

        public static DataStore Load(string path)
        {
            var settings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local };
            var serializer = JsonSerializer.Create(settings);
            DataFile data;
            using (var reader = new JsonTextReader(File.OpenText(path)) { DateTimeZoneHandling = DateTimeZoneHandling.Local })
                data = serializer.Deserialize<DataFile>(reader);

            var store = new DataStore(data);
            DateTime today = DateTime.Today;
            DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            int shiftDays = data.base_date == default(DateTime) ? 0 : (int)Math.Round((monday - data.base_date.Date).TotalDays / 7) * 7;
            DateTimeOffset loaded = DateTimeOffset.Now;

            foreach (var table in data.tables)
            {
                Type type = TableType(table.Key);
                if (type == null)
                    throw new Exception($"{path}: no DTO class for table '{table.Key}'");
                foreach (var item in table.Value)
                {
                    var dto = (DataTransferObject)item.ToObject(type, serializer);
                    ShiftDates(dto, shiftDays);
                    store.Table(type)[dto.id] = new Row { Dto = dto, Modified = loaded };
                }
            }
            return store;
        }

        /// <summary>
        /// The DTO class of a table, from a plain or qualified name ("address", "db.address");
        /// null for a table that has none.
        /// </summary>
        public static Type TableType(string tableName)
        {
            if (string.IsNullOrWhiteSpace(tableName))
                return null;
            string name = tableName.Substring(tableName.LastIndexOf('.') + 1).Trim().Replace("_", "").ToLowerInvariant();
            Type type;
            return s_DtoTypes.TryGetValue(name, out type) ? type : null;
        }

        static void ShiftDates(DataTransferObject dto, int days)
        {
            foreach (var field in dto.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType != typeof(DateTime) && field.FieldType != typeof(DateTime?))
                    continue;
                var value = (DateTime?)field.GetValue(dto);
                if (value.HasValue && value.Value != default(DateTime))
                    field.SetValue(dto, DateTime.SpecifyKind(value.Value.AddDays(days), DateTimeKind.Local));
            }
        }

        SortedDictionary<long, Row> Table(Type type)
        {
            SortedDictionary<long, Row> table;
            if (!m_Tables.TryGetValue(type, out table))
                m_Tables[type] = table = new SortedDictionary<long, Row>();
            return table;
        }

        #region Devices

        public string AuthToken => m_Data.auth_token;

        /// <summary>
        /// A version that can't be read counts as old.
        /// </summary>
        public bool IsOldVersion(string mobileVersion)
        {
            Version version;
            if (string.IsNullOrEmpty(m_Data.min_mobile_version))
                return false;
            return !Version.TryParse(mobileVersion, out version) || version < Version.Parse(m_Data.min_mobile_version);
        }

        public bool IsApproved(string deviceUid)
        {
            return m_Data.approve_all || m_AuthorizedDevices.Contains(deviceUid);
        }

        /// <summary>
        /// Returns the device number: the device's place among the approved devices of the data
        /// file and those authorized since the start, e.g. "002".
        /// </summary>
        public string AuthorizeDevice(string deviceUid)
        {
            if (!m_AuthorizedDevices.Contains(deviceUid))
                m_AuthorizedDevices.Add(deviceUid);
            return (m_AuthorizedDevices.IndexOf(deviceUid) + 1).ToString("D3");
        }

        public List<UserLogin> Users()
        {
            return new List<UserLogin>(m_Data.users);
        }

        #endregion

        #region Fetch and push

        /// <summary>
        /// One page of a table: up to pageSize records with an id above startId, changed at or
        /// after lastFetch (all when null), ordered by id. nextStartId is the id of the last
        /// record of the page.
        /// </summary>
        public List<DataTransferObject> Fetch(string tableName, DateTimeOffset? lastFetch, long startId, int pageSize, out long nextStartId)
        {
            nextStartId = startId;
            Type type = TableType(tableName);
            if (type == null)
                return new List<DataTransferObject>();

            var rows = Table(type).Values
                .Where(r => r.Dto.id > startId && (lastFetch == null || r.Modified >= lastFetch.Value))
                .Take(pageSize)
                .Select(r => r.Dto)
                .ToList();
            if (rows.Count > 0)
                nextStartId = rows[rows.Count - 1].id;
            return Export(rows);
        }

        /// <summary>
        /// Stores the pushed records in their order: a new one gets the next id of its table (or
        /// the id of the record it already sent with the same uid), a changed one replaces the
        /// record with its id; unchanged ones only name a referenced record. Returns the new
        /// records as stored.
        /// </summary>
        public List<DataTransferObject> Push(List<DataTransferObject> objects)
        {
            DateTimeOffset now = DateTimeOffset.Now;
            var saved = new List<DataTransferObject>();
            foreach (var dto in objects)
            {
                var table = Table(dto.GetType());
                if (dto.State == BusinessObjStateType.New)
                {
                    Row same = dto.uid.HasValue && dto.uid.Value != Guid.Empty
                        ? table.Values.FirstOrDefault(r => r.Dto.uid == dto.uid)
                        : null;
                    dto.id = same != null ? same.Dto.id : (table.Count == 0 ? 0 : table.Keys.Last()) + 1;
                    table[dto.id] = new Row { Dto = dto, Modified = now };
                    if (!s_NotReturnedWhenSaved.Contains(dto.GetType()))
                        saved.Add(dto);
                }
                else if (dto.State == BusinessObjStateType.Modified)
                {
                    table[dto.id] = new Row { Dto = dto, Modified = now };
                }
            }
            return Export(saved);
        }

        /// <summary>
        /// Copies of the records as they travel: state Modified, and every reference to a record
        /// outside the list replaced by an Unchanged object that carries only its id and uid.
        /// </summary>
        static List<DataTransferObject> Export(List<DataTransferObject> records)
        {
            var copies = new Dictionary<(Type, long), DataTransferObject>();
            var result = new List<DataTransferObject>();
            foreach (var record in records)
            {
                var copy = (DataTransferObject)Activator.CreateInstance(record.GetType());
                copy.id = record.id;
                copy.uid = record.uid;
                copy.State = BusinessObjStateType.Modified;
                copies[(record.GetType(), record.id)] = copy;
                result.Add(copy);
            }

            for (int i = 0; i < records.Count; i++)
            {
                foreach (var field in records[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(result[i], Reference(field.GetValue(records[i]), copies));
                foreach (var property in records[i].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.DeclaringType == typeof(DataTransferObject) || !property.CanRead || !property.CanWrite)
                        continue;
                    property.SetValue(result[i], Reference(property.GetValue(records[i]), copies));
                }
            }
            return result;
        }

        static object Reference(object value, Dictionary<(Type, long), DataTransferObject> copies)
        {
            var dto = value as DataTransferObject;
            if (dto == null)
                return value;

            DataTransferObject target;
            if (!copies.TryGetValue((dto.GetType(), dto.id), out target))
            {
                target = (DataTransferObject)Activator.CreateInstance(dto.GetType());
                target.id = dto.id;
                target.uid = dto.uid;
                target.State = BusinessObjStateType.Unchanged;
                copies[(dto.GetType(), dto.id)] = target;
            }
            return target;
        }

        #endregion
    }
}
