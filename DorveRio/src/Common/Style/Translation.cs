/*
 * Installs and loads a language pack based on DeviceConfig.Language. Both branches install
 * DE_German, so any language value ends up with the German pack.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.BaseObjects.Translation.Base;
using DorveRio.BaseObjects.Translation.Pack;

namespace DorveRio.Common.Style
{
    public static class Translation
    {
        public static void SetTranslation()
        {
            if (DeviceConfig.Language == LanguageConfigurationType.German)
            {
                // SetLanguagePack runs before LoadPack in each branch.
                TranslationManager.SetLanguagePack(new DE_German());
                TranslationManager.LoadPack();
            }
            else
            {
                TranslationManager.SetLanguagePack(new DE_German());
                TranslationManager.LoadPack();
            }
        }
    }
}
