/*
 * Shows a read-only detail view of one article. The constructor stores the article, sets the page
 * title from a translation, calls the empty toolbar step and then builds the body. RenderPage
 * copies fields of the stored article into five titled frames: main information, pricing, general
 * flags and two rich-text blocks. It stacks them in a scroll view that becomes the page content.
 * The stored article is the only shared state, and RenderPage reads it without null checks, so it
 * has to run before DisposePage clears it.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using static Xamarin.Forms.ResourceDictionary;

namespace DorveRio.Ui.Pages
{
    public class ArticlePage : TELRIRIXContentPage
    {
        /// <summary>
        /// Set once in the constructor and set to null by DisposePage, so a RenderPage call after
        /// disposal would dereference null.
        /// </summary>
        private article m_ArticleObject;

        public ArticlePage(article obj)
        {
            // Assigned before RenderPage runs, because that method reads the article's fields
            // directly.
            m_ArticleObject = obj;
            RenderTitle(TranslationManager.GetTranslation(TranslationType.TimeBookingTitleNewBooking));
            RenderToolbar();
            RenderPage();
        }

        #region Implementation
        public override void DisposePage()
        {
            // Only the reference is released; the Content built earlier is left in place.
            m_ArticleObject = null;
        }

        public override void RenderPage()
        {
            TELRIRIXTitleFrame frameMainInfo = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.MainInformation), string.Empty, string.Empty);
            // Each row pairs a translated caption with a field value, and every AddLabelLine call
            // here passes the same two false flags.
            frameMainInfo.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Number), m_ArticleObject.number, false, false);
            frameMainInfo.AddLabelLine(TranslationManager.GetTranslation(TranslationType.Searchkey), m_ArticleObject.searchkey, false, false);
            frameMainInfo.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CustomArticleNumber), m_ArticleObject.custom_number, false, false);
            frameMainInfo.AddLabelLine(TranslationManager.GetTranslation(TranslationType.CustomArticleSearch), m_ArticleObject.custom_searchkey, false, false);
            frameMainInfo.AddLabelLine(TranslationManager.GetTranslation(TranslationType.EANCode), m_ArticleObject.ean, false, false);
            frameMainInfo.AddSeparator();

            TELRIRIXTitleFrame frameArticleUnit = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.Pricing), string.Empty, string.Empty);
            // The prices and the price unit are turned into text with plain ToString and no format
            // argument.
            frameArticleUnit.AddLabelLine(TranslationManager.GetTranslation(TranslationType.UnitPriceWithoutVat), m_ArticleObject.sale_price.ToString(), false, false);
            frameArticleUnit.AddLabelLine(TranslationManager.GetTranslation(TranslationType.ListPriceWithoutVat), m_ArticleObject.sale_list_price.ToString(), false, false);
            frameArticleUnit.AddLabelLine(TranslationManager.GetTranslation(TranslationType.PriceUnit), m_ArticleObject.price_unit.ToString(), false, false);
            // The null-conditional keeps a missing unit object from throwing; the row then
            // receives null as its value.
            frameArticleUnit.AddLabelLine(TranslationManager.GetTranslation(TranslationType.ArticleUnit), m_ArticleObject.article_unit_id?.unit_text, false, false);
            frameArticleUnit.AddSeparator();

            TELRIRIXTitleFrame frameGeneral = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.GeneralInformation), string.Empty, string.Empty);
            // The favourite and stock flags go through Utils.MergeBoolean with the Yes and No
            // translation keys.
            frameGeneral.AddLabelLine(TranslationManager.GetTranslation(TranslationType.IsFavourite), Utils.MergeBoolean(m_ArticleObject.is_favourite, TranslationType.YesString, TranslationType.NoString), false, false);
            frameGeneral.AddLabelLine(TranslationManager.GetTranslation(TranslationType.IsInStock), Utils.MergeBoolean(m_ArticleObject.is_in_stock, TranslationType.YesString, TranslationType.NoString), false, false);
            // A blocked article gets a highlighted row with the translated Yes in red, while an
            // unblocked one gets an ordinary label row with No.
            if (m_ArticleObject.is_blocked)
            {
                frameGeneral.AddColorLabelLine(TranslationManager.GetTranslation(TranslationType.IsBlocked), Color.Red, true, TranslationManager.GetTranslation(TranslationType.YesString));
            }
            else
            {
                frameGeneral.AddLabelLine(TranslationManager.GetTranslation(TranslationType.IsBlocked), TranslationManager.GetTranslation(TranslationType.NoString), false, false);
            }
            frameGeneral.AddSeparator();

            TELRIRIXTitleFrame frameText1 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.RichText1), string.Empty, string.Empty);
            // Each rich text field is shown as a single label under its own titled frame.
            frameText1.AddView(new TELRIRIXLabel(m_ArticleObject.rich_text_id1, false, false));
            frameText1.AddSeparator();

            TELRIRIXTitleFrame frameText2 = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.RichText2), string.Empty, string.Empty);
            frameText2.AddView(new TELRIRIXLabel(m_ArticleObject.rich_text_id2, false, false));
            frameText2.AddSeparator();

            // The order of the children is the top-to-bottom display order, and the scroll view
            // lets the five frames grow taller than the screen.
            StackLayout contentLayout = new StackLayout() { Spacing = 5 };
            contentLayout.Children.Add(frameMainInfo);
            contentLayout.Children.Add(frameArticleUnit);
            contentLayout.Children.Add(frameGeneral);
            contentLayout.Children.Add(frameText1);
            contentLayout.Children.Add(frameText2);
            Content = new ScrollView() { Content = contentLayout };
        }

        public override void RenderTitle(string title)
        {
            this.Title = title;
        }
        
        /// <summary>
        /// Left empty, so the page adds no toolbar items.
        /// </summary>
        public override void RenderToolbar()
        {
        }
        #endregion
    }
}
