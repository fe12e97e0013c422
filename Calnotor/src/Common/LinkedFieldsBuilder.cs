/*
 * Accumulates an ordered, mutable list of LinkedFieldsPart entries that together form a
 * linked-field path, and implements ILinkedFields over that list. Parts come from individual
 * AddPart calls, from another ILinkedFields, or from a semicolon-separated string. ToFields hands
 * the list to a new LinkedFields, and ToString delegates formatting to LinkedFieldsExtensions.
 * Parts taken from another path are appended as the same objects, not copies.
 */
namespace Calnotor.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class LinkedFieldsBuilder : ILinkedFields
    {
        private List<LinkedFieldsPart> m_Parts = new List<LinkedFieldsPart>();

        public LinkedFieldsBuilder()
        {
        }

        public LinkedFieldsBuilder(string path)
        {
            SetFromString(path);
        }

        public LinkedFieldsBuilder(ILinkedFields path)
        {
            Add(path);
        }

        public List<LinkedFieldsPart> Parts { get { return m_Parts; } }

        public LinkedFieldsPart AddPart(string db, string table, string field)
        {
            var qfn = new QualifiedFieldName(db, table, field);
            return AddPart(qfn);
        }

        public LinkedFieldsPart AddPart(QualifiedTableName table, string field)
        {
            var qfn = new QualifiedFieldName(table, field);
            return AddPart(qfn);
        }

        public LinkedFieldsPart AddPart(QualifiedFieldName field)
        {
            // A part built from a qualified field name always gets the Parent part type and the
            // fixed "id" argument.
            var part = new LinkedFieldsPart(field, LinkedFieldsPartType.Parent, "id");
            m_Parts.Add(part);
            return part;
        }

        public LinkedFieldsPart AddPart(string part)
        {
            // A blank piece throws. When called from SetFromString, any pieces added before it
            // stay in the list.
            if (string.IsNullOrWhiteSpace(part))
                throw new ArgumentException("Empty part found!");
            var obj = new LinkedFieldsPart(part);
            m_Parts.Add(obj);
            return obj;
        }

        public LinkedFieldsPart AddPart(LinkedFieldsPart part)
        {
            m_Parts.Add(part);
            return part;
        }

        public void Add(string path)
        {
            Add((ILinkedFields)new LinkedFields(path));
        }

        public void Add(ILinkedFields path)
        {
            // Reads Count once and appends each part as the same object through the
            // LinkedFieldsPart overload.
            for (int i = 0, iMax = path.Count; i < iMax; ++i)
                AddPart(path[i]);
        }

        public void Insert(int index, LinkedFieldsPart part)
        {
            m_Parts.Insert(index, part);
        }

        public void RemoveAt(int index)
        {
            m_Parts.RemoveAt(index);
        }

        public void SetFromString(string path)
        {
            // Clears before the empty check, so a null or empty string leaves the builder with no
            // parts.
            Parts.Clear();
            if (string.IsNullOrEmpty(path))
                return;

            // "a;b" splits into "a" and "b", giving two parts. "a;;b" or a trailing ';' yields an
            // empty piece, which makes AddPart throw ArgumentException.
            var parts = path.Split(new[] { ';' });
            for (int i = 0, iMax = parts.Length; i < iMax; ++i)
                AddPart(parts[i]);
        }

        public int Count { get { return m_Parts.Count; } }

        public LinkedFieldsPart this[int index]
        {
            get { return m_Parts[index]; }
        }

        public LinkedFieldsPart LastPart
        {
            // Throws ArgumentOutOfRangeException when there are no parts, because the index
            // becomes -1.
            get { return m_Parts[m_Parts.Count - 1]; }
        }

        public LinkedFields ToFields()
        {
            return new LinkedFields(m_Parts);
        }

        public override string ToString()
        {
            return LinkedFieldsExtensions.ToString(this, true);
        }

        public bool Equals(ILinkedFields other)
        {
            if (other == null || Count != other.Count)
                return false;
            // Compares position by position with the static object.Equals, so two null parts count
            // as equal and otherwise the part's own Equals decides.
            for (int i = 0; i < Count; ++i)
                if (!Equals(this[i], other[i]))
                    return false;
            return true;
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
