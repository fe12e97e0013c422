/*
 * Marks a list member with the element name its items use and whether it is stored flat;
 * ParseGenericList reads it.
 */
using System;

namespace Calnotor.Common.Serialization
{
    public class ListSerializationAttribute : Attribute
    {
        public ListSerializationAttribute(string itemName)
        {
            ItemName = itemName ?? throw new ArgumentNullException(nameof(itemName));
        }

        public string ItemName { get; set; } = "Item";
        public bool Flat { get; set; }
    }
}
