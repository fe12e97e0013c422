// Part of the Realm .NET database stand-in: which properties of a data class are stored.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Realms.Weaving;

namespace Realms
{
	internal sealed class RealmProperty
	{
		public string Name;
		public System.Text.Json.JsonEncodedText JsonName;
		public Type Type;
		public PropertyInfo Info;
		/// <summary>Woven: the managed value lives in the row's value bag.</summary>
		public bool Woven;
		/// <summary>The linked class, for links and lists.</summary>
		public Type LinkType;
		public bool IsList;

		public object Get(RealmObject row)
		{
			if (!Woven)
				return Info.GetValue(row);
			row.Values.TryGetValue(Name, out object value);
			return value;
		}

		public void Set(RealmObject row, object value)
		{
			if (Woven)
				row.Values[Name] = value;
			else
				Info.SetValue(row, value);
		}
	}

	internal sealed class RealmTypeInfo
	{
		private static readonly ConcurrentDictionary<Type, RealmTypeInfo> s_Infos = new ConcurrentDictionary<Type, RealmTypeInfo>();
		private static readonly ConcurrentDictionary<string, Type> s_Names = new ConcurrentDictionary<string, Type>();

		public Type Type;
		public IRealmObjectHelper Helper;
		public RealmProperty[] Properties;
		public bool Woven;

		public static RealmTypeInfo Get(Type type) => s_Infos.GetOrAdd(type, Create);

		private static RealmTypeInfo Create(Type type)
		{
			var info = new RealmTypeInfo { Type = type };
			var wovenClass = type.GetCustomAttribute<WovenAttribute>();
			if (wovenClass != null)
				info.Helper = (IRealmObjectHelper)Activator.CreateInstance(wovenClass.HelperType, true);

			var properties = new List<RealmProperty>();
			foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (p.DeclaringType == typeof(RealmObject) || p.GetIndexParameters().Length > 0 || p.IsDefined(typeof(IgnoredAttribute)))
					continue;
				// Woven: marked [WovenProperty], or written in the woven way without the mark (a setter
				// and an unmanaged backing field "_name"). Otherwise only auto-properties with a setter
				// are stored; other hand-written ones are computed.
				bool auto = p.SetMethod != null && p.DeclaringType.GetField("<" + p.Name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic) != null;
				bool woven = p.IsDefined(typeof(WovenPropertyAttribute))
					|| (!auto && p.SetMethod != null && p.DeclaringType.GetField("_" + p.Name, BindingFlags.Instance | BindingFlags.NonPublic) != null);
				var property = new RealmProperty { Name = p.Name, JsonName = System.Text.Json.JsonEncodedText.Encode(p.Name), Type = p.PropertyType, Info = p, Woven = woven };
				if (!property.Woven && !auto)
					continue;
				if (typeof(RealmObject).IsAssignableFrom(p.PropertyType))
					property.LinkType = p.PropertyType;
				else if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IList<>) && typeof(RealmObject).IsAssignableFrom(p.PropertyType.GetGenericArguments()[0]))
				{
					property.LinkType = p.PropertyType.GetGenericArguments()[0];
					property.IsList = true;
				}
				else if (!IsValueColumn(p.PropertyType))
					continue;
				properties.Add(property);
			}
			info.Properties = properties.ToArray();
			info.Woven = properties.Any(p => p.Woven);
			return info;
		}

		private static bool IsValueColumn(Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			return (type.IsPrimitive && type != typeof(IntPtr) && type != typeof(UIntPtr)) || type == typeof(string) || type == typeof(byte[])
				|| type == typeof(decimal) || type == typeof(DateTimeOffset);
		}

		/// <summary>Finds a data class by its class name among the loaded assemblies.</summary>
		public static Type FindByName(string className)
		{
			if (s_Names.TryGetValue(className, out Type found))
				return found;
			foreach (var type in AllTypes())
				s_Names.TryAdd(type.Name, type);
			if (s_Names.TryGetValue(className, out found))
				return found;
			throw new ArgumentException("The class " + className + " is not in the schema.", nameof(className));
		}

		/// <summary>Every non-abstract RealmObject class of the loaded assemblies.</summary>
		public static List<Type> AllTypes()
		{
			var types = new List<Type>();
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
					continue;
				Type[] candidates;
				try
				{
					candidates = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					candidates = e.Types.Where(t => t != null).ToArray();
				}
				types.AddRange(candidates.Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(RealmObject))));
			}
			return types;
		}
	}
}
