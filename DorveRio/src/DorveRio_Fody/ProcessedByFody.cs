namespace DorveRio_Fody
{
    /// <summary>
    /// This class contains the Fody version and the versions of the references that Realm uses.
    /// If Fody doesn't detect that it needs to run, it will output this class as is.
    /// Otherwise, it will overwrite it.
    /// </summary>
    internal class ProcessedByFody
    {
        /// <summary>
        /// The Fody version that Realm uses.
        /// </summary>
        internal const string FodyVersion = "6.1.0.0";

        /// <summary>
        /// The Realm version that the processed project uses.
        /// </summary>
        internal const string Realm = "4.3.0.0";
    }
}
