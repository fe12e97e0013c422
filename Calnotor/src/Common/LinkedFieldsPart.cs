namespace Calnotor.Common
{
    /// <summary>
    /// One link of an ILinkedFields chain; its text form is the qualified field name.
    /// </summary>
    public class LinkedFieldsPart
    {
        /// <summary>
        /// Reads the text form; like LinkedFieldsBuilder.AddPart(QualifiedFieldName) the part is a
        /// Parent link keyed on "id".
        /// </summary>
        public LinkedFieldsPart(string part)
            : this(new QualifiedFieldName(part), LinkedFieldsPartType.Parent, "id")
        {
        }

        public LinkedFieldsPart(QualifiedFieldName field, LinkedFieldsPartType type, string keyFieldName)
        {
            Field = field;
            Type = type;
            KeyFieldName = keyFieldName;
        }

        public QualifiedFieldName Field { get; }

        public QualifiedTableName Table => Field.Table;

        public LinkedFieldsPartType Type { get; }

        public string KeyFieldName { get; }

        /// <summary>
        /// Without the field name only the table is written.
        /// </summary>
        public string ToString(bool withFieldName)
        {
            return withFieldName ? Field.ToString() : Table.ToString();
        }

        public override string ToString()
        {
            return ToString(true);
        }

        public override bool Equals(object obj)
        {
            return obj is LinkedFieldsPart other && ToString() == other.ToString() && Type == other.Type && KeyFieldName == other.KeyFieldName;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public static bool operator ==(LinkedFieldsPart left, LinkedFieldsPart right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(LinkedFieldsPart left, LinkedFieldsPart right)
        {
            return !Equals(left, right);
        }
    }
}
