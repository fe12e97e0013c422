/*
 * Keeps one flag per member of the enum TEnum in the long bit mask Value. The static constructor
 * runs once for each TEnum. It maps every enum value to the bit 1L shifted by that value and ORs
 * all those bits into AllBits. The indexers then test, set or clear bits in Value, either for one
 * member or for a whole mask taken from another set.
 */
namespace Calnotor.Common;

using System;
using System.Collections.Generic;

/// <summary>
/// A BitSet is a Set.Value that stores a bit for each member of an enum.
/// </summary>

public class BitSetFor<TEnum>
{
    static Type m_EnumType;
    static Dictionary<object, long> m_BitsForMembers;

    static BitSetFor()
    {
        m_BitsForMembers = new Dictionary<object, long>();

        m_EnumType = typeof(TEnum);
        if (!m_EnumType.IsEnum())
            throw new ArgumentException("TEnum must be an Enum.");

        AllBits = 0;

        foreach (var memberOfEnum in Enum.GetValues(m_EnumType))
        {
            // For members valued 0, 1 and 3 the bits are 1, 2 and 8, so AllBits ends as 11.
            long bitForMember = 1L << (int) memberOfEnum;

            m_BitsForMembers.Add(memberOfEnum, bitForMember);

            AllBits |= bitForMember;
        }
    }

    /// <summary>
    /// Creates an empty Bitset.
    /// </summary>
    public BitSetFor()
    {
    }

    /// <summary>
    /// Creates a copy of another Bitset.
    /// </summary>

    public BitSetFor(BitSetFor<TEnum> sourceBitSet)
    {
        Value = sourceBitSet.Value;
    }

    public static long AllBits { get; private set; }

    public bool this[BitSetFor<TEnum> bitSet]
    {
        get
        {
            // True when the two masks share at least one bit, not only when all of bitSet's bits
            // are set.
            return (Value & bitSet.Value) != 0;
        }
        set
        {
            if (value)
                Value |= bitSet.Value;
            else
                Value &= ~bitSet.Value;
        }
    }

    public bool this[object enumMember]
    {
        get
        {
            // The key must be a member of TEnum; any other value is absent from the map, and the
            // dictionary lookup throws.
            return (Value & m_BitsForMembers[enumMember]) != 0;
        }
        set
        {
            long bitmaskValue = m_BitsForMembers[enumMember];

            if (value)
                Value |= bitmaskValue;
            else
                Value &= ~bitmaskValue;
        }
    }

    public Type EnumType => m_EnumType;

    public void SetAll()
    {
        Value = AllBits;
    }

    public long Value;
}
