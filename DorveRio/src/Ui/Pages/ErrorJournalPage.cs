/*
 * Shows the stored error journal entries newest first and lets the user delete one entry by
 * tapping its text, or all entries from the toolbar, each after a yes/no prompt. Both delete paths
 * remove rows inside a repository write transaction, commit it, and then call RenderPage again so
 * the list is rebuilt from the database. ErrorJournalHelper separately purges entries older than
 * two months through the same repository.
 */
using System;
using System.Linq;
using DorveRio.Common;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Ui.Component;
using TableEntity = DorveRio.Do.error_journal;
using DorveRio.Ui.Extensions;
using System.Collections.Generic;

namespace DorveRio.Ui.Pages
{
    public class ErrorJournalPage : TELRIRIXContentPage
    {
        public ErrorJournalPage()
        {
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Error));
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// Shows only the given message in a frame under a fixed, untranslated title; no toolbar is
        /// added and the journal is not read.
        /// </summary>
        public ErrorJournalPage(string errorMsg)
        {
            RenderTitle("Fehler");
            TELRIRIXTitleFrame frame = new TELRIRIXTitleFrame(string.Empty, string.Empty, "");
            frame.AddView(new TELRIRIXLabel(errorMsg));
            Content = frame;
        }

        public override void DisposePage()
        {
        }

        public override void RenderPage()
        {
            Xamarin.Forms.StackLayout mainLayout = new Xamarin.Forms.StackLayout
            {
                Padding = new Xamarin.Forms.Thickness(5, 0),
                Spacing = 5
            };

            // Queried again on every render so the page reflects deletions; ordering by
            // current_datetime descending puts the newest error first.
            var errorOrderList = CommonSettings.DbRepository.All<TableEntity>().OrderByDescending(a => a.current_datetime);
            // With no entries, a single placeholder label takes the place of the frame.
            if (errorOrderList.Any())
            {
                TELRIRIXTitleFrame frm = new TELRIRIXTitleFrame(string.Empty, string.Empty, "");
                foreach (var item in errorOrderList)
                {
                    // The header is a blank line, then the user's address name and the timestamp;
                    // when current_user is null the ?. yields null, which string.Format renders as
                    // an empty string, so only the date shows.
                    string headerText = string.Format("\n{0} {1}", item.current_user?.address_id.name, item.current_datetime.ToFullDateFormat());
                    TELRIRIXLabel lb = new TELRIRIXLabel(item.description);
                    frm.AddColorLabelLine(headerText, Stylesheet.HeaderLineColor);
                    frm.AddView(lb);
                    frm.AddSeparator();

                    // Each foreach iteration has its own item variable, so every label's tap
                    // deletes exactly its own entry; the entity is passed through the sender
                    // parameter.
                    lb.GestureRecognizers.Add(new Xamarin.Forms.TapGestureRecognizer
                    {
                        Command = new Xamarin.Forms.Command(() => TapDeleteErrorItem(item, null))
                    });
                }
                mainLayout.Children.Add(frm);
            }
            else
            {
                mainLayout.Children.Add(new TELRIRIXLabel(TranslationManager.GetTranslation(TranslationType.NoValueCanBeShown)));
            }

            // Replacing Content as a whole is how the delete handlers refresh the view.
            Content = new Xamarin.Forms.ScrollView
            {
                Content = mainLayout
            };
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        public override void RenderToolbar()
        {
            ToolbarItems.Add(new Xamarin.Forms.ToolbarItem(TranslationManager.GetTranslation(TranslationType.Delete), "control_deletebasket.png", OnDeleteButtonClicked, Xamarin.Forms.ToolbarItemOrder.Primary, 1));
        }


        /// <summary>
        /// Called from a label tap with the journal entity as sender; it is removed only on a yes
        /// answer, after which the page is rebuilt.
        /// </summary>
        private async void TapDeleteErrorItem(object sender, EventArgs args)
        {
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.QuestionDelete), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No)))
            {
                var entity = (TableEntity)sender;
                using (var tr = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.Remove(entity);
                    tr.Commit();
                }
                RenderPage();
            }
        }

        private async void OnDeleteButtonClicked()
        {
            // When the journal is empty nothing happens, not even a prompt.
            var error_liste = CommonSettings.DbRepository.All<TableEntity>().OrderByDescending(a => a.current_datetime);
            if (error_liste.Any())
            {
                if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Information), TranslationManager.GetTranslation(TranslationType.QuestionDeleteList), TranslationManager.GetTranslation(TranslationType.Yes), TranslationManager.GetTranslation(TranslationType.No)))
                {
                    // All removals share one transaction, so the single Commit writes them
                    // together.
                    using (var tr = CommonSettings.DbRepository.BeginWrite())
                    {
                        foreach (var entity in error_liste)
                        {
                            CommonSettings.DbRepository.Remove(entity);
                        }
                        tr.Commit();
                    }
                    RenderPage();
                }
            }
        }
    }

    public static class ErrorJournalHelper
    {
        public static void DeleteOldData()
        {
            // The cutoff is two calendar months before the current local time, converted to a
            // DateTimeOffset with the local offset; only entries strictly older than it are
            // removed.
            var refDate = (DateTimeOffset)System.DateTime.Now.AddMonths(-2);
            var errorOrderList = CommonSettings.DbRepository.All<TableEntity>().Where(e => e.current_datetime < refDate);
            if (errorOrderList.Any())
            {
                using (var tr = CommonSettings.DbRepository.BeginWrite())
                {
                    foreach (var entity in errorOrderList)
                    {
                        CommonSettings.DbRepository.Remove(entity);
                    }
                    tr.Commit();
                }
            }
        }
    }
}
