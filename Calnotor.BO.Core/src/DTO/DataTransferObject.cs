/*
 * Base class for data transfer objects. A static two-way registry pairs each DTO type with a
 * counterpart type. CreateHelper builds a DTO from the current element of a SerializationReader by
 * matching the element's local name to an exported type in a given assembly, then filling State,
 * id and uid from the element's attributes. The registry is static and shared by every caller, so
 * registrations must run before lookups.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Calnotor.Common;
using Calnotor.Common.Serialization;

namespace Calnotor.BO.Core.DTO
{
    public abstract class DataTransferObject : IDataTransferObject
    {
        private static readonly Dictionary<Type, Type> s_TypeMappings = new Dictionary<Type, Type>();

        public static Func<SerializationReader, DataTransferObject> CreateDto;

        public static void RegisterTypeMapping<T1, T2>()
        {
            // Stored in both directions, so RegisterTypeMapping<A, B> also lets
            // GetTypeMapping(typeof(B)) return A. A later registration involving either type
            // overwrites that type's entry.
            s_TypeMappings[typeof(T1)] = typeof(T2);
            s_TypeMappings[typeof(T2)] = typeof(T1);
        }

        public static Type GetTypeMapping(Type t)
        {
            // Throws KeyNotFoundException for a type that was never registered.
            return s_TypeMappings[t];
        }

        public static IEnumerable<KeyValuePair<Type, Type>> GetMappingsOfType(Type srcBaseType)
        {
            // Only the key is tested. With A registered against B, a base type of A returns the
            // A-to-B entry and a base type of B returns the B-to-A entry.
            return s_TypeMappings.Where(kv => srcBaseType.GetTypeInfo().IsAssignableFrom(kv.Key.GetTypeInfo()));
        }

        public BusinessObjStateType State { get; set; }

        public long id { get; set; }

        public Guid? uid { get; set; }

        public static DataTransferObject CreateHelper(SerializationReader reader, Assembly sharedAssembyl)
        {
            // The element's local name must equal the simple Name of an exported type that has a
            // parameterless constructor. If nothing matches, FirstOrDefault gives null and
            // CreateInstance rejects it.
            var dto = (DataTransferObject)Activator.CreateInstance(sharedAssembyl.ExportedTypes.FirstOrDefault(t => t.Name == reader.LocalName));
            var uid = reader.GetAttribute("uid");
            dto.State = Types.EnumParseName<BusinessObjStateType>(reader.GetAttribute("state"), false);
            // A missing id attribute yields 0, because Convert.ToInt64 of a null string returns 0.
            // A missing or empty uid gives a null Guid.
            dto.id = Convert.ToInt64(reader.GetAttribute("id"));
            dto.uid = !string.IsNullOrEmpty(uid) ? new Guid(uid) : (Guid?)null;

            return dto;
        }

        protected DataTransferObject()
        {
        }
    }
}
