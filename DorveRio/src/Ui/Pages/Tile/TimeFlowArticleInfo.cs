/*
 * Asks the user for article ident (serial) numbers on time flow articles through popup dialogs and
 * stores the picked numbers. CheckAndSetArticleIdendNumber lists the articles that still need
 * numbers, and tapping one of them leads to ShowItemListDialog. That method opens a multi-select
 * dialog, and its callback joins the chosen numbers and hands them to
 * SaveTimeFlowArticleIdentNumber. The save either shows the text on a row layout or writes it to
 * the database. The methods share static state: one list view, and the page that popups are pushed
 * onto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.Do;
using DorveRio.Repositories;
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Common;
using DorveRio.Ui.Layout.Template;
using DorveRio.Ui.Dialog;
using DorveRio.BaseObjects.Translation;
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;
using Calnotor.TableObjects;
using Acr.UserDialogs;

namespace DorveRio.Ui.Pages.Tile
{
    public static class TimeFlowArticleInfo
    {
        /// <summary>
        /// Built once and reused on later calls, so the tap handler is attached to it only a single
        /// time.
        /// </summary>
        static ListView m_ListView;
        /// <summary>
        /// Every entry point that receives a page overwrites this field. A ShowItemListDialog call
        /// without an owner pushes onto whichever page was set last.
        /// </summary>
        static ContentPage m_PageOwner;
        static bool m_IsTimeFlowArticle = false;

        public static Action<bool> ChangedAction;

        /// <summary>
        /// Returns an empty stack when identList has no rows, and a stack holding only a heading
        /// label otherwise.
        /// </summary>
        public static StackLayout GetArticleIdentLayout(ContentPage ownerPage,time_flow_article obj, IQueryable<article_ident> identList)
        {
            m_PageOwner = ownerPage;
            var tfaiLayout = new StackLayout();
            if (identList.Any())
            {
                tfaiLayout.Children.Add(new TELRIRIXLabel("Seriennumern ändern"));
            }

            return tfaiLayout;
        }

        /// <summary>
        /// Only direct children of the layout are checked. Each checked checkbox adds its text plus
        /// a newline, so the checked boxes "A" and "B" give "A\nB\n". A null layout gives "".
        /// </summary>
        public static string GetIdentList(StackLayout layout)
        {
            if (layout == null)
            {
                return "";
            }
            string itemList = "";
            for (int i = 0; i < layout.Children.Count; i++)
            {
                if (layout.Children[i] is TELRIRIXCheckBox)
                {
                    var tfParamValueSwitch = (TELRIRIXCheckBox)layout.Children[i];
                    if (tfParamValueSwitch.IsChecked)
                    {
                        itemList += tfParamValueSwitch.GetCheckBoxText() + "\n";
                    }
                }
            }

            return itemList;
        }

        /// <summary>
        /// Returns true when no article needs ident numbers. Otherwise it shows the popup and
        /// returns false right after pushing it, without waiting for the user.
        /// </summary>
        public static async Task<bool> CheckAndSetArticleIdendNumber(ContentPage owner, time_flow tfObj)
        {
            m_PageOwner = owner;
            IQueryable<time_flow_article> identList = TimeFlowArticleRepository.GetTimeFlowArticleRequiredIdentNumber(tfObj);

            if (identList.Any())
            {
                if (m_ListView == null || !m_IsTimeFlowArticle)
                {
                    m_ListView = new ListView(ListViewCachingStrategy.RecycleElement)
                    {
                        SeparatorColor = Stylesheet.SeperatorColor,
                        HasUnevenRows = true,
                        InputTransparent = false,
                        IsGroupingEnabled = false,
                        HeightRequest = m_PageOwner.Height - 300,
                        ItemTemplate = ArticleIdentTemplate.GetArticleIdentTemplate
                    };
                    m_IsTimeFlowArticle = true;
                    m_ListView.ItemTapped += ItemsViewsOnItemTapped;
                }

                // The source is replaced on every call, so the reused list always shows the
                // articles of the current tfObj.
                m_ListView.ItemsSource = identList;
                StringListDialog dialog = new StringListDialog(m_ListView, "Seriennummern erfassen");
                dialog.SetCloseButtonText(TranslationManager.GetTranslation(TranslationType.Save));
                await m_PageOwner.Navigation.PushPopupAsync(dialog);
                return false;
            }

            return true;
        }

        /// <summary>
        /// No layout is passed on from here, so numbers picked after a tap in the list are written
        /// straight to the database.
        /// </summary>
        static void ItemsViewsOnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selTFA = (time_flow_article)((ListView)sender).SelectedItem;

            if (selTFA != null)
            {
                ShowItemListDialog(selTFA);
            }
        }

        public static async void ShowItemListDialog(time_flow_article timeFlowArticleObj, ContentPage owner = null, TELRIRIXRightButtonLayout selectedValueLayout = null, stock stockIdObj = null)
        {
            if (owner != null)
            {
                m_PageOwner = owner;
            }

            // When the row already shows a value and the user answers Yes, the value is cleared
            // and no dialog opens. On No, the method goes on to a fresh selection.
            if (selectedValueLayout != null && !string.IsNullOrEmpty(selectedValueLayout.GetRightLabelText()))
            {
                bool result = await UserDialogs.ConfirmAsync(TranslationManager.GetTranslation(TranslationType.ExistingDataWillBeReplacedByNewData),
                   TranslationManager.GetTranslation(TranslationType.Information),
                   TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No));

                if (result)
                {
                    selectedValueLayout.SetRightLabelText("");
                    return;
                }
            }

            // With a stock, ident relations for that stock are offered. Without one, the idents of
            // the article itself are offered.
            if (stockIdObj != null)
            {
                SelectListObjectDialog<article_ident_rel> dialog = new SelectListObjectDialog<article_ident_rel>(TranslationManager.GetTranslation(TranslationType.SelectArticleIdent),
                    RepositoryItem.ArticleIdentRel, ArticleIdentTemplate.GetMultiSelectArticleIdentRelTemplate, true, stockIdObj);

                await m_PageOwner.Navigation.PushPopupAsync(dialog,true);
                dialog.GetSelectedItems = (itemList) =>
                {
                    string identNumberValue = "";
                    foreach (var item in itemList)
                    {
                        // Each number is prefixed with a newline and the first one is cut off
                        // below. For example, "A" and "B" give "\nA\nB", which becomes "A\nB". An
                        // empty selection saves "".
                        identNumberValue += "\n" + item.Item.article_ident_id.ident_number;
                    }

                    if (!string.IsNullOrEmpty(identNumberValue))
                    {
                        identNumberValue = identNumberValue.Remove(0, 1);
                    }

                    SaveTimeFlowArticleIdentNumber(timeFlowArticleObj, identNumberValue, selectedValueLayout);
                };

            }
            else
            {
                SelectListObjectDialog<article_ident> dialog = new SelectListObjectDialog<article_ident>(TranslationManager.GetTranslation(TranslationType.SelectArticleIdent),
                    RepositoryItem.ArticleIdent, ArticleIdentTemplate.GetMultiSelectArticleIdentTemplate, true, timeFlowArticleObj.article_id);

                await m_PageOwner.Navigation.PushPopupAsync(dialog,true);
                dialog.GetSelectedItems = (itemList) =>
                {
                    string identNumberValue = "";
                    foreach (var item in itemList)
                    {
                        identNumberValue += "\n" + item.Item.ident_number;
                    }

                    if (!string.IsNullOrEmpty(identNumberValue))
                    {
                        identNumberValue = identNumberValue.Remove(0, 1);
                    }

                    SaveTimeFlowArticleIdentNumber(timeFlowArticleObj, identNumberValue, selectedValueLayout);
                };
            }
        }

        /// <summary>
        /// With a layout, only the row's label is set and nothing is stored. Without one, the
        /// assignment is made inside a write transaction and then committed.
        /// </summary>
        private static void SaveTimeFlowArticleIdentNumber(time_flow_article timeFlowArticleObj, string text, TELRIRIXRightButtonLayout selectedValueLayout = null)
        {
            if (selectedValueLayout != null)
            {
                selectedValueLayout.SetRightLabelText(text);
            }

            else
            {
                using (var t = CommonSettings.DbRepository.BeginWrite())
                {
                    timeFlowArticleObj.article_ident_numbers = text;
                    t.Commit();
                }
            }
        }
    }
}
