/*
 * English translation pack: Load prepares the lookup, and GetTranslation returns the stored text
 * for a TranslationType or falls back to the enum member's name.
 */
using DorveRio.BaseObjects.Translation.Base;
using System;
using System.Collections.Generic;

namespace DorveRio.BaseObjects.Translation.Pack
{
    public class EN_English : ITranslationPack
    {
        private Dictionary<TranslationType, String> m_TranslationList;

        public void Load()
        {
            // The dictionary starts empty, so after Load every lookup still falls back to
            // type.ToString().
            m_TranslationList = new Dictionary<TranslationType, String>();
        }

        public String GetTranslation(TranslationType type)
        {
            if (m_TranslationList != null)
            {
                m_TranslationList.TryGetValue(type, out String content);
                if (string.IsNullOrEmpty(content))
                {
                    content = type.ToString();
                }
                return content;
            }
            return type.ToString();
        }

    }
}
