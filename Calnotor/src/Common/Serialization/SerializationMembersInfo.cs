/*
 * Maps element names to the properties and fields of a type for the parser. Each map is built once
 * per type and kept in a static cache guarded by a reader-writer lock. Properties are taken first,
 * then fields. Members marked SerializationIgnore, static members and indexers are left out, while
 * non-public fields are included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Calnotor.Common.Serialization
{
    internal class SerializationMembersInfo
    {
        private static readonly ReaderWriterLockSlim m_CacheLock = new ReaderWriterLockSlim();
        private static readonly Dictionary<Type, SerializationMembersInfo> m_Cache = new Dictionary<Type, SerializationMembersInfo>();

        public static SerializationMembersInfo Create(Type valueType)
        {
            if (valueType == null)
                throw new ArgumentNullException(nameof(valueType));

            m_CacheLock.EnterReadLock();
            try
            {
                SerializationMembersInfo info;
                if (m_Cache.TryGetValue(valueType, out info))
                    return info;
            }
            finally
            {
                m_CacheLock.ExitReadLock();
            }

            // Between releasing the read lock and taking the write lock another thread may have
            // added the type, so the type is looked up again before building.
            m_CacheLock.EnterWriteLock();
            try
            {
                SerializationMembersInfo info;
                if (!m_Cache.TryGetValue(valueType, out info))
                {
                    info = new SerializationMembersInfo(valueType);
                    m_Cache.Add(valueType, info);
                }
                return info;
            }
            finally
            {
                m_CacheLock.ExitWriteLock();
            }
        }

        private readonly Dictionary<string, MemberInfo> m_MembersByName = new Dictionary<string, MemberInfo>();

        private SerializationMembersInfo(Type valueType)
        {
            var list = new List<MemberInfo>();
            list.AddRange(valueType.GetRuntimeProperties().Where(p => IsSerializationRelevant(p)));
            list.AddRange(valueType.GetRuntimeFields().Where(p => IsSerializationRelevant(p)));

            foreach (var item in list)
            {
                // When names collide, the first member added stays, so a property wins over a
                // field with the same name.
                if (!m_MembersByName.ContainsKey(item.Name))
                    m_MembersByName.Add(item.Name, item);
            }
            Members = m_MembersByName.Values.ToArray();
        }

        public System.Collections.Generic.ICollection<MemberInfo> Members { get; }

        public MemberInfo GetMember(string name)
        {
            MemberInfo mi;
            // Lookup is case-sensitive with the default string comparer; an unknown name returns
            // null, which ParseMemberValue skips.
            m_MembersByName.TryGetValue(name, out mi);
            return mi;
        }

        private bool IsSerializationRelevant(MemberInfo memberInfo)
        {
            // A property counts when none of its accessors is static. A missing accessor passes
            // the check, so get-only properties are included and left to the parser's CanWrite
            // check.
            return memberInfo.GetCustomAttribute(typeof(SerializationIgnoreAttribute)) == null &&
                (memberInfo is PropertyInfo prop && prop.GetMethod?.IsStatic != true && prop.SetMethod?.IsStatic != true && prop.GetIndexParameters().Length == 0 ||
                    memberInfo is FieldInfo field && !field.IsStatic);
        }
    }
}
