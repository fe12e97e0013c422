/*
 * Reflection helpers for nullable checks, type matching, name-only enum parsing and default
 * values. Nullable<T> wrappers are unwrapped before the comparisons, so int? is treated as int.
 * Parsing goes through TryEnumParseName; the throwing overloads are built on top of it.
 */
namespace Calnotor.Common
{
    using System;
    using System.Reflection;

    public static class Types
    {
        public static bool IsTypeNullable(Type type)
        {
            // Reference types are always nullable. A value type counts only when it is
            // Nullable<T>.
            if (!type.GetTypeInfo().IsValueType)
                return true; // ref-type
            return IsGenericNullable(type);
        }

        public static bool IsGenericNullable(Type type)
        {
            return type != null && type.GetTypeInfo().IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        public static Type GetGenericNullable(Type type)
        {
            // int? becomes int. Any type that is not Nullable<T> comes back unchanged.
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        public static bool IsEqualOrSubclass(Type type, Type expectedType)
        {
            if (expectedType == null)
                throw new ArgumentNullException("expectedType");
            // A null type gives false. IsSubclassOf follows base classes only, so a type that
            // merely implements an interface does not match that interface.
            return type != null && (type.Equals(expectedType) || type.GetTypeInfo().IsSubclassOf(expectedType));
        }

        public static bool IsEqualOrSubclassCheckNullable(this Type type, Type expectedType)
        {
            if (IsGenericNullable(type))
                type = Nullable.GetUnderlyingType(type);
            return IsEqualOrSubclass(type, expectedType);
        }

        public static bool IsEqualCheckNullable(Type type, Type expectedType)
        {
            if (IsGenericNullable(type))
                type = Nullable.GetUnderlyingType(type);
            return type == expectedType;
        }

        public static bool TryEnumParseName(Type enumType, string value, bool ignoreCase, out object enumValue)
        {
            if (enumType == null)
                throw new ArgumentNullException("enumType");

            if (IsGenericNullable(enumType))
                enumType = Nullable.GetUnderlyingType(enumType);
            if (!enumType.GetTypeInfo().IsEnum)
                throw new ArgumentException(enumType.Name + " isn't a enum.");

            var names = Enum.GetNames(enumType);
            // The value must match a declared name exactly, or case-insensitively when requested.
            // Numeric text such as "1" and comma-joined flags such as "A, B" therefore fail, even
            // though Enum.Parse alone would accept them. A null value never matches.
            var index = Array.FindIndex(names, n => string.Equals(n, value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
            if (index < 0)
            {
                enumValue = null;
                return false;
            }
            // Enum.Parse runs only after a name has matched, so it does not throw here.
            enumValue = Enum.Parse(enumType, value, ignoreCase);
            return true;
        }

        public static bool TryEnumParseName<T>(string value, bool ignoreCase, out T enumValue) where T : struct
        {
            object obj;
            if (TryEnumParseName(typeof(T), value, ignoreCase, out obj))
            {
                enumValue = (T)obj;
                return true;
            }
            enumValue = default(T);
            return false;
        }

        public static object EnumParseName(Type enumType, string value, bool ignoreCase = false)
        {
            object obj;
            if (!TryEnumParseName(enumType, value, ignoreCase, out obj))
                throw new Exception(value + " isn't a valid value for " + enumType.Name);
            return obj;
        }

        public static T EnumParseName<T>(this string value, bool ignoreCase = false) where T : struct
        {
            return (T)EnumParseName(typeof(T), value, ignoreCase);
        }

        public static bool IsEnum(this Type type)
        {
            return type.GetTypeInfo().IsEnum;
        }

        public static object GetDefault(this Type type)
        {
            // Null, reference types and void all give null. Open generic types throw next.
            if (type == null || !type.GetTypeInfo().IsValueType || type == typeof(void))
                return null;

            if (type.GetTypeInfo().ContainsGenericParameters)
            {
                throw new ArgumentException("Error:\n\nThe supplied value type <" + type + "> contains generic parameters, so the default value cannot be retrieved");
            }

            // Activator.CreateInstance covers primitives and any type whose IsNotPublic is false.
            // Other types throw. For int it returns 0; for int? it returns null, because an empty
            // Nullable is boxed as null.
            if (type.GetTypeInfo().IsPrimitive || !type.GetTypeInfo().IsNotPublic)
            {
                try
                {
                    return Activator.CreateInstance(type);
                }
                catch (Exception e)
                {
                    throw new ArgumentException(
                        "Error:\n\nThe Activator.CreateInstance method could not create a default instance of the supplied value type <" + type +
                        "> (Inner Exception message: \"" + e.Message + "\")", e);
                }
            }
            throw new ArgumentException("Error:\n\nThe supplied value type <" + type + "> is not a publicly-visible type, so the default value cannot be retrieved");
        }
    }
}
