namespace Calnotor.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// A chain of fields, each part leading from one table to the next.
    /// </summary>
    public interface ILinkedFields : IEnumerable<LinkedFieldsPart>
    {
        int Count { get; }

        LinkedFieldsPart this[int index] { get; }

        LinkedFieldsPart LastPart { get; }
    }
}
