/*
 * Translation text for a field, with a flag that defaults to true when only the text is given.
 */
using System;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ReportTranslationAttribute : TranslationAttribute
    {
        public readonly bool IsForReportFieldGroupTranslation;

        public ReportTranslationAttribute(string text)
            : base(text)
        {
            IsForReportFieldGroupTranslation = true;
        }

        /// <summary>
        /// Chains to the one-argument constructor, which sets the flag to true, then overwrites it.
        /// </summary>
        public ReportTranslationAttribute(string text, bool isForReportFieldGroupTranslation)
            : this(text)
        {
            this.IsForReportFieldGroupTranslation = isForReportFieldGroupTranslation;
        }
    }
}
