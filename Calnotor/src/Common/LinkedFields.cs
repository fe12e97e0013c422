namespace Calnotor.Common
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Fixed chain of linked field parts; its text form joins the parts with ';'.
    /// </summary>
    public class LinkedFields : ILinkedFields
    {
        private readonly List<LinkedFieldsPart> m_Parts;

        public LinkedFields(string path)
        {
            m_Parts = new LinkedFieldsBuilder(path).Parts;
        }

        /// <summary>
        /// Copies the list, so later changes to it do not reach this chain.
        /// </summary>
        public LinkedFields(List<LinkedFieldsPart> parts)
        {
            m_Parts = new List<LinkedFieldsPart>(parts);
        }

        public int Count => m_Parts.Count;

        public LinkedFieldsPart this[int index] => m_Parts[index];

        public LinkedFieldsPart LastPart => m_Parts[m_Parts.Count - 1];

        public override string ToString()
        {
            return LinkedFieldsExtensions.ToString(this, true);
        }

        public IEnumerator<LinkedFieldsPart> GetEnumerator()
        {
            return m_Parts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Parts.GetEnumerator();
        }
    }
}
