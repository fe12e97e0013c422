/*
 * Defines three shared list-cell templates that show an article's number/search label together
 * with its ident number. Each static DataTemplate runs its factory once per created cell, so every
 * cell gets its own labels and layouts, which bindings then fill from the cell's binding context.
 * The plain template binds straight to a TimeFlowArticle. The two multi-select templates prefix
 * every path with "Item.", so their binding context must expose the ident or ident relation as an
 * Item property, and they place a select-check image to the left of the text.
 */
using DorveRio.Ui.Component;
using DorveRio.BaseObjects.Translation;
using DorveRio.Objects;
using DorveRio.Objects.Field;
using DorveRio.Common;
using Xamarin.Forms;

namespace DorveRio.Ui.Layout.Template
{
	public static class ArticleIdentTemplate
	{
        /// <summary>
        /// Two stacked rows: the article's number/search label, reached from the TimeFlowArticle
        /// through its ArticleId reference, and a caption line with the ident numbers bound
        /// directly on the TimeFlowArticle.
        /// </summary>
        public static DataTemplate GetArticleIdentTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel lblArticleIdent = new TELRIRIXLabel(string.Empty, true, true)
            {
            };

            lblArticleIdent.SetBinding(
                Label.TextProperty, 
                FieldPropertyInfo.FieldPath(TimeFlowArticle.ArticleId, Article.NumberSearchkeyLabel));

            // Requests the default component height and fills its row vertically; the caption line
            // around it is set to fill as well.
            TELRIRIXLabel lblIdentNumber = new TELRIRIXLabel("")
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = Fontsheet.DefaultComponentHeight,
            };
            lblIdentNumber.SetBinding(
                Label.TextProperty,
                TimeFlowArticle.ArticleIdentNumbers.FieldName);

            // The caption is translated each time a cell is built and is followed by a colon and
            // two spaces, so a translation such as "Article" reads "Article:  " in front of the
            // numbers.
            var articleHorString = TranslationManager.GetTranslation(TranslationType.PurchaseArticle);
            var identStackLine = DataLayoutProvider.CreateHorizontalLineLayout(
                new TELRIRIXLabel(articleHorString + ":  "),
                lblIdentNumber);
            identStackLine.VerticalOptions = LayoutOptions.FillAndExpand;

            return new ViewCell()
            {
                View = new StackLayout
                {
                    Padding = 2,
                    Spacing = 2,
                    Children =
                    {
                        lblArticleIdent,
                        identStackLine
                    }
                }
            };
        });
        /// <summary>
        /// The binding context wraps an ArticleIdent in Item; the check image sits beside a column
        /// with the article's number/search label, reached through ArticleId, and the ident number
        /// bound directly on the ident.
        /// </summary>
        public static DataTemplate GetMultiSelectArticleIdentTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel lblArticleIdent = new TELRIRIXLabel("")
            {
            };

            lblArticleIdent.SetBinding(
                Label.TextProperty, 
                "Item." + FieldPropertyInfo.FieldPath(
                    ArticleIdent.ArticleId,
                    Article.NumberSearchkeyLabel));

            TELRIRIXLabel lblIdentNumber = new TELRIRIXLabel(string.Empty, true, true)
            {
            };
            lblIdentNumber.SetBinding(
                Label.TextProperty,
                "Item." + ArticleIdent.IdentNumber.FieldName);


            return new ViewCell()
            {
                View = new StackLayout
                {
                    HeightRequest = Fontsheet.DefaultComponentHeight,
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        DataLayoutProvider.GetSelectCheckImage(),
                        new StackLayout
                        {
                            Padding = 5,
                            Spacing = 2,
                            Children =
                            {
                                lblArticleIdent,
                                lblIdentNumber
                            }
                        }
                    }
                }
            };
        });

        /// <summary>
        /// Same layout as the previous template, but Item holds an ArticleIdentRel, so both paths
        /// first step through ArticleIdentId to the ArticleIdent; the label path continues through
        /// ArticleId to the article's number/search label, while the ident-number path stops at
        /// IdentNumber.
        /// </summary>
        public static DataTemplate GetMultiSelectArticleIdentRelTemplate = new DataTemplate(() =>
        {
            TELRIRIXLabel lblArticleIdent = new TELRIRIXLabel("")
            {
            };

            lblArticleIdent.SetBinding(
                Label.TextProperty,
                "Item." + FieldPropertyInfo.FieldPath(
                    ArticleIdentRel.ArticleIdentId,
                    ArticleIdent.ArticleId,
                    Article.NumberSearchkeyLabel));

            TELRIRIXLabel lblIdentNumber = new TELRIRIXLabel(string.Empty, true, true)
            {
            };
            lblIdentNumber.SetBinding(
                Label.TextProperty,
                "Item." + FieldPropertyInfo.FieldPath(
                    ArticleIdentRel.ArticleIdentId,
                    ArticleIdent.IdentNumber));


            return new ViewCell()
            {
                View = new StackLayout
                {
                    HeightRequest = Fontsheet.DefaultComponentHeight,
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        DataLayoutProvider.GetSelectCheckImage(),
                        new StackLayout
                        {
                            Padding = 5,
                            Spacing = 2,
                            Children =
                            {
                                lblArticleIdent,
                                lblIdentNumber
                            }
                        }
                    }
                }
            };
        });
    }
}
