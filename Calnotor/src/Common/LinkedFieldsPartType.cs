namespace Calnotor.Common
{
    public enum LinkedFieldsPartType
    {
        /// <summary>
        /// The field refers to a parent row by its key field.
        /// </summary>
        Parent
    }
}
