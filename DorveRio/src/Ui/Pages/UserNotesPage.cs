/*
 * Shows and saves one free-text note for the last logged-in user. RenderPage loads that user's
 * note into the editor. The Save toolbar item looks the note up again, updates it or creates one
 * inside a write transaction, commits, and closes the detail page.
 */
using System;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Ui.Extensions;
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.Do;
using Calnotor.TableObjects;

namespace DorveRio.Ui.Pages
{
    public class UserNotesPage : TELRIRIXContentPage
    {
        #region --Ui Elements

        TELRIRIXEditorLayout m_Editor;

        #endregion

        #region --Constructor

        public UserNotesPage()
        {
            m_Editor = new TELRIRIXEditorLayout(string.Empty, 0);

            RenderTitle(TranslationManager.GetTranslation(TranslationType.UserNotes));

            RenderToolbar();
            RenderPage();
        }

        #endregion

        #region --Public Methods

        public override void DisposePage()
        {
            m_Editor = null;
        }

        public override void RenderPage()
        {
            // SingleOrDefault returns null when the user has no note and throws when there is more
            // than one, so the code relies on at most one note per user.
            user_note noteObject = CommonSettings.DbRepository.All<user_note>().Where(u => u.user_id == DeviceConfig.LastLoggedUser).SingleOrDefault();

            // Without a stored note, the editor keeps its current text.
            if (noteObject != null)
            {
                m_Editor.SetEditorText(noteObject.notes);
            }

            var layout = new StackLayout { Children = { m_Editor } };

            Content = layout;
        }

        #endregion

        #region --Ui Methods

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        public override void RenderToolbar()
        {
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save), "control_save.png", () => SaveButton_Click(), ToolbarItemOrder.Primary, 1));
        }

        #endregion

        #region --Events

        void SaveButton_Click()
        {
            // The note is fetched again instead of reusing the one loaded in RenderPage, so the
            // save works on the row as it is stored now.
            user_note noteObject = CommonSettings.DbRepository.All<user_note>().Where(u => u.user_id == DeviceConfig.LastLoggedUser).SingleOrDefault();

            // The using block disposes the transaction after Commit; if SaveObj throws, Commit is
            // skipped.
            using (ITableTransaction trans = CommonSettings.DbRepository.BeginWrite())
            {
                // An existing note is updated in place; otherwise a new one is created for the
                // user. In both cases last_modified is set to the current time.
                if (noteObject != null)
                {
                    noteObject.notes = m_Editor.GetEditorText();
                    noteObject.last_modified = DateTimeOffset.Now;
                    CommonSettings.DbRepository.SaveObj(noteObject);
                }
                else
                {
                    CommonSettings.DbRepository.SaveObj(new user_note { notes = m_Editor.GetEditorText(), user_id = DeviceConfig.LastLoggedUser, last_modified = DateTimeOffset.Now });
                }
                trans.Commit();
            }
            // The detail page is hidden only after the commit has run.
            CommonSettings.MasterDetailPage.HideDetailPage();
        }
        #endregion
    }
}
