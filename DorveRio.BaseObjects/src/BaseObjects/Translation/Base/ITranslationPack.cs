namespace DorveRio.BaseObjects.Translation.Base
{
    /// <summary>
    /// Base interface for every language pack.
    /// </summary>
    public interface ITranslationPack
    {
        /// <summary>
        /// Loads the language pack.
        /// </summary>
        void Load();

        /// <summary>
        /// Retrieves a translation for given type
        /// </summary>
        /// <param name="type">The translation entry to look up.</param>
        /// <returns>The translated text.</returns>
        string GetTranslation(TranslationType type);
    }
}
