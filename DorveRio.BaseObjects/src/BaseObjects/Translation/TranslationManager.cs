/*
 * Holds one process-wide translation pack in a static field and forwards loading and lookups to
 * it, so SetLanguagePack must run before LoadPack or GetTranslation.
 */
using System;
using DorveRio.BaseObjects.Translation.Base;

namespace DorveRio.BaseObjects.Translation
{
    public static class TranslationManager
    {
        private static ITranslationPack m_CurrentTranslation;

        public static void SetLanguagePack(ITranslationPack pack)
        {
            m_CurrentTranslation = pack;
        }

        /// <summary>
        /// Both LoadPack and GetTranslation throw a plain Exception while no pack is set, including
        /// after SetLanguagePack(null).
        /// </summary>
        public static void LoadPack()
        {
            if (m_CurrentTranslation != null)
            {
                m_CurrentTranslation.Load();
            }
            else
                throw new Exception("The current languagepack is empty!");
        }

        public static string GetTranslation(TranslationType type)
        {
            if (m_CurrentTranslation != null)
            {
                return m_CurrentTranslation.GetTranslation(type);
            }
            else
                throw new Exception("The current languagepack is empty!");
        }
    }
}
