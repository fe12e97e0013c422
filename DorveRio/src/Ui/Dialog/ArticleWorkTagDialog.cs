/*
 * Shows a popup for entering or editing an article work tag (a number and a description) that
 * belongs to a time flow position work tag. Passing null opens it in create mode, where saving
 * writes a new tag to the repository. Passing an object prefills the fields and shows the duration
 * picker; on save the changes are written for a managed object, or for an unmanaged one the new
 * tag is only assigned in memory. Results go back through the two callbacks, each handler closes
 * the popup itself, and GetDuration lets the caller read the picker afterwards.
 */
using System;
using Xamarin.Forms;
using DorveRio.Ui.Component;
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using Rg.Plugins.Popup.Extensions;
using DorveRio.Ui.Utilities;
using Do = DorveRio.Do;

namespace DorveRio.Ui.Dialog
{
    public class ArticleWorkTagDialog : PopupProvider
    {
        private TELRIRIXEntryLayout m_Number;
        private TELRIRIXEntryLayout m_Name;
        private TELRIRIXTimePickerLayout m_DurationTime;
        /// <summary>
        /// The position work tag being edited; null means create mode, and the constructor, save
        /// and delete all branch on it.
        /// </summary>
        private Do.time_flow_pos_work_tag m_TimeFlowPosWorkTagObject;
        /// <summary>
        /// Receives the tag built from the trimmed inputs on every successful save; it is invoked
        /// without a null check, so it has to be assigned before saving.
        /// </summary>
        public Action<Do.article_work_tag> ArticleWorkTagObj;
        /// <summary>
        /// Called with true once the delete transaction has been committed.
        /// </summary>
        public Action<bool> DoDeleteItem;

        public ArticleWorkTagDialog(Do.time_flow_pos_work_tag awtObj) : base(true)
        {
            m_TimeFlowPosWorkTagObject = awtObj;
            m_Number = new TELRIRIXEntryLayout("Nummer", Keyboard.Text, "", "");
            m_Name = new TELRIRIXEntryLayout("Beschreibung", Keyboard.Text, "", "");
            // Hidden in create mode and only shown when an existing object is passed in.
            m_DurationTime = new TELRIRIXTimePickerLayout("Dauer", string.Empty, true)
            {
                IsVisible = false
            };
            var explanationLabel = new TELRIRIXLabel("Tätigkeitscode erfassen.", false, false);

            if (m_TimeFlowPosWorkTagObject != null)
            {
                m_Number.SetTextValue(awtObj.article_work_tag_id?.number ?? string.Empty);
                m_Name.SetTextValue(awtObj.article_work_tag_id?.name ?? string.Empty);
                // A missing or non-positive duration falls back to one second: null gives 0 from
                // GetValueOrDefault, so the picker gets TimeSpan.FromSeconds(1), while a stored 90
                // gives 1 min 30 s.
                double duration = m_TimeFlowPosWorkTagObject.duration.GetValueOrDefault();
                m_DurationTime.SetTimePickerText(TimeSpan.FromSeconds(duration > 0 ? duration : 1));
                m_DurationTime.IsVisible = true;

                explanationLabel.Text = "Tätigkeitscode ändern.\n";
            }

            var saveButton = new TELRIRIXButton
            {
                Text = TranslationManager.GetTranslation(TranslationType.Save)
            };
            saveButton.SetButtonColor(Stylesheet.ActionNormalColor, Color.White);
            saveButton.Clicked += OnSaveButtonClicked;

            // The flag tells the layout helper whether an existing object is being edited; the
            // delete button it hands back is wired up in either case.
            var deleteCloseLayout = GetDelCloseButtonLayout(awtObj != null, out TELRIRIXButton deleteButton);
            deleteButton.Clicked += DeleteButtonClick;

            var cc0_Anspr = new StackLayout { Spacing = 10, Padding = 10, Children =
            {
                explanationLabel,
                m_Number,
                m_Name,
                m_DurationTime,
                saveButton,
                deleteCloseLayout,
            }};
            var titleFrame = new DorveRio.Ui.Component.TELRIRIXTitleFrame("Tätigkeitscode", "", "");
            titleFrame.AddLayout(new StackLayout[] { cc0_Anspr });
            this.Content = new ContentView
            {
                Content = GetPopupBase(titleFrame)
            };
        }

        private void OnSaveButtonClicked(object sender, EventArgs args)
        {
            // Inputs are trimmed first, so a number of only spaces counts as empty; each failed
            // check alerts, focuses the field and returns with the popup still open.
            var number = m_Number.GetTextValue().Trim();
            if (string.IsNullOrEmpty(number))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Msg_Invalid_Input),
                             "Das Feld Nummer darf nicht leer sein",
                             TranslationManager.GetTranslation(TranslationType.Ok));
                m_Number.Focus();
                return;
            }

            var name = m_Name.GetTextValue().Trim();
            if (string.IsNullOrEmpty(name))
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Msg_Invalid_Input),
                             "Das Feld Beschreibung darf nicht leer sein",
                             TranslationManager.GetTranslation(TranslationType.Ok));
                m_Name.Focus();
                return;
            }
            
            // The duplicate lookup on the number and description pair runs only in create mode;
            // editing skips it.
            if (m_TimeFlowPosWorkTagObject == null && DorveRio.Repositories.RepositoryItem.ArticleWorkTag.FindArticleWorkTag(number, name) != null)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Msg_Invalid_Input),
                             "Der Tätigkeitscode existiert bereits.",
                             TranslationManager.GetTranslation(TranslationType.Ok));
                m_Name.Focus();
                return;
            }

            // A fresh tag is built on every save; when an existing attached tag is updated in
            // place, this object is never stored and only reaches the callback.
            var awtObj = new Do.article_work_tag
            {
                number = number,
                name = name
            };
            if(m_TimeFlowPosWorkTagObject == null)
            {
                using (var tr = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.SaveObj(awtObj);
                    tr.Commit();
                }
            } else
            {
                // A managed object is changed inside a repository write transaction; an unmanaged
                // one just gets the new tag assigned, with no database write here.
                if (m_TimeFlowPosWorkTagObject.IsManaged)
                {
                    using (var tr = CommonSettings.DbRepository.BeginWrite())
                    {
                        // Without an attached tag the new one is linked; otherwise the existing
                        // tag's number and name are overwritten, keeping the same stored record.
                        if(m_TimeFlowPosWorkTagObject.article_work_tag_id == null)
                        {
                            m_TimeFlowPosWorkTagObject.article_work_tag_id = awtObj;
                        } else
                        {
                            m_TimeFlowPosWorkTagObject.article_work_tag_id.number = number;
                            m_TimeFlowPosWorkTagObject.article_work_tag_id.name = name;
                        }
                        
                        CommonSettings.DbRepository.SaveObj(m_TimeFlowPosWorkTagObject);
                        tr.Commit();
                    }
                } else
                {
                    m_TimeFlowPosWorkTagObject.article_work_tag_id = awtObj;
                }
                
            }
            
            ArticleWorkTagObj(awtObj);
            Navigation.PopPopupAsync();
        }

        private async void DeleteButtonClick(object sender, EventArgs args)
        {
            // Only a confirmed answer deletes, but the popup closes after either answer.
            if (await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Msg_Remark),
                                    TranslationManager.GetTranslation(TranslationType.Msg_Delete),
                                    TranslationManager.GetTranslation(TranslationType.Yes),
                                    TranslationManager.GetTranslation(TranslationType.Cancel)))
            {
                // The tag and, when managed, its position work tag are removed in one write
                // transaction that is committed after both removals.
                using (var tr = CommonSettings.DbRepository.BeginWrite())
                {
                    CommonSettings.DbRepository.Remove(m_TimeFlowPosWorkTagObject.article_work_tag_id);
                    if (m_TimeFlowPosWorkTagObject.IsManaged)
                    {
                        CommonSettings.DbRepository.Remove(m_TimeFlowPosWorkTagObject);
                    }
                    tr.Commit();
                }
                DoDeleteItem(true);
            }
            await Navigation.PopPopupAsync();
        }
        /// <summary>
        /// Returns what the duration picker currently holds, including the one second fallback when
        /// nothing was stored.
        /// </summary>
        public int GetDuration()
        {
            return m_DurationTime.GetSelectedTime();
        }
    }
}
