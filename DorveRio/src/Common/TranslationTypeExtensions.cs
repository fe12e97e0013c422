namespace DorveRio.BaseObjects.Translation
{
    public static class TranslationTypeExtensions
    {
        /// <summary>
        /// The key's text in the current language pack, as TranslationManager.GetTranslation.
        /// </summary>
        public static string GetTranslation(this TranslationType type)
        {
            return TranslationManager.GetTranslation(type);
        }
    }
}
