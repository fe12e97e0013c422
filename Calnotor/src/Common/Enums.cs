namespace Calnotor.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Provides a helper functions for working with enums.
/// </summary>
public static class Enums
{
    /// <summary>
    /// Returns a collection with values of the enum.
    /// </summary>
    public static IEnumerable<TEnum> Enumerate<TEnum>()
    {
        return Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
    }

    /// <summary>
    /// Returns of the type TAttribute that is attached to a member of an Enum.
    /// </summary>
    /// <typeparam name="TAttribute">Type of the Attribute.</typeparam>
    /// <param name="enumValue">Enum value to examine.</param>
    /// <returns>An attribute or null if the attribute wasn't found.</returns>
    public static TAttribute GetCustomAttribute<TAttribute>(object enumValue) where TAttribute : Attribute
    {
        // A null value gives null here and an empty sequence in GetCustomAttributes.
        // GetCustomAttributesOfType has no such check.
        if (enumValue == null) return null;

        var field = GetRuntimeField(enumValue);

        return field.GetCustomAttribute<TAttribute>();
    }

    public static IEnumerable<TAttribute> GetCustomAttributes<TAttribute>(object enumValue) where TAttribute : Attribute
    {
        if (enumValue == null) return Enumerable.Empty<TAttribute>();

        var field = GetRuntimeField(enumValue);

        return field.GetCustomAttributes<TAttribute>();
    }

    public static IEnumerable<TAttribute> GetCustomAttributesOfType<TAttribute>(object enumValue)
    {
        return GetRuntimeField(enumValue).GetCustomAttributes().OfType<TAttribute>();
    }

    public static FieldInfo GetRuntimeField(object enumValue)
    {
        var enumType = enumValue.GetType();

        if (!enumType.IsEnum()) throw new ArgumentException($"{enumType.FullName} isn't a Enum.");

        // The field is found through ToString. A value with no named member, or a combination of
        // flags, yields a string that matches no field, so the result is null and the callers then
        // fail on it.
        return enumType.GetRuntimeField(enumValue.ToString());
    }
}
