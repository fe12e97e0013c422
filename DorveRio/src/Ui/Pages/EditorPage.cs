/*
 * Lets the user edit a block of text in a single editor and hands the finished text back through a
 * callback when Save is tapped. The constructor builds two template pickers and an incident text
 * frame, then renders the title, toolbar and page. RenderPage creates the editor and, only when T
 * is time_flow, shows the pickers and the incident subject and preloads the editor with the time
 * flow's work description. Every insertion path (the text template, the room template, or a tap on
 * the incident subject) appends a new line to the current editor text and never replaces it.
 */
using System;
using Calnotor.ERP.Shared;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using DorveRio.Ui.Layout.Template;
using Xamarin.Forms;
using DorveRio.Common;
using DorveRio.Repositories;
using Calnotor.TableObjects;


namespace DorveRio.Ui.Pages
{
    /// <summary>
    /// T is never stored or used as data; it only decides in RenderPage whether the template and
    /// incident header is shown.
    /// </summary>
    public class EditorPage<T> : TELRIRIXContentPage where T : class, ITableObject
    {
        /// <summary>
        /// Receives the editor text when Save is tapped; if no handler is assigned, the text is
        /// discarded when the page closes.
        /// </summary>
        public Action<string> DoGetUpdateStatus;

        private c_incident m_CIncidentObj;
        private time_flow m_TimeFlowObj;
        /// <summary>
        /// Created in RenderPage rather than in the constructor, so the picker callbacks,
        /// SetIncidentText and OnSaveButtonClicked all rely on RenderPage having already run.
        /// </summary>
        private TELRIRIXEditorLayout m_Editor;


        TELRIRIXTitleFrame m_IncidentTextFrame;
        /// <summary>
        /// The text and room pickers have the same type and differ only in their label and in the
        /// template type name passed to SetSelectListPageInfo.
        /// </summary>
        TELRIRIXSelectListObjectLayout<rich_text_template> m_TextListPicker;
        TELRIRIXSelectListObjectLayout<rich_text_template> m_RoomListPicker;


        public EditorPage(c_incident cincidentObject, time_flow timeFlowObject)
        {
            m_CIncidentObj = cincidentObject;
            m_TimeFlowObj = timeFlowObject;

            m_IncidentTextFrame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.CIncident_Text), TranslationManager.GetTranslation(TranslationType.Common_New), false, true);

            m_TextListPicker = new TELRIRIXSelectListObjectLayout<rich_text_template>(TranslationManager.GetTranslation(TranslationType.CIncident_TextTemplate), string.Empty, TranslationManager.GetTranslation(TranslationType.CIncident_TextTemplate), true);
            // When a template is chosen, its right-label text is appended to the editor; the label
            // itself is hidden because the text is only meant to appear in the editor.
            m_TextListPicker.OnRightLabelChanged = SetTextFromTextPicker;
            m_TextListPicker.HideRightLabel();
            m_TextListPicker.SetSelectListPageInfo(RepositoryItem.RichTextTemp, RichTextTemplateTemplate.GetTemplate(), TextTemplateType.Text.ToString(), null);


            m_RoomListPicker = new TELRIRIXSelectListObjectLayout<rich_text_template>(TranslationManager.GetTranslation(TranslationType.CIncident_RoomTemplate), string.Empty, TranslationManager.GetTranslation(TranslationType.CIncident_RoomTemplate), true);
            m_RoomListPicker.OnRightLabelChanged = SetTextFromRoomPicker;
            m_RoomListPicker.HideRightLabel();
            m_RoomListPicker.SetSelectListPageInfo(RepositoryItem.RichTextTemp, RichTextTemplateTemplate.GetTemplate(), TextTemplateType.Room.ToString(), null);

            // RenderPage must come last because it adds the pickers and the frame built above to
            // the header and creates the editor.
            RenderTitle(m_CIncidentObj.number);
            RenderToolbar();
            RenderPage();
        }

        /// <summary>
        /// m_IncidentTextFrame is left referenced here; any callback that fires after this call
        /// would find m_Editor null.
        /// </summary>
        public override void DisposePage()
        {
            m_CIncidentObj = null;
            m_TimeFlowObj = null;
            m_Editor = null;
            m_TextListPicker = null;
            m_RoomListPicker = null;
        }

        public override void RenderPage()
        {
            StackLayout headerLayout = new StackLayout { Spacing = 1 };
            headerLayout.Children.Add(m_RoomListPicker);
            headerLayout.Children.Add(m_TextListPicker);
            headerLayout.Children.Add(m_IncidentTextFrame);
            headerLayout.Children.Add(new BoxView { HeightRequest = 16 });
            headerLayout.Children.Add(DataLayoutProvider.GetViewLineSeperator());

            // Exact type test: a subclass of time_flow as T would take the else branch and hide
            // the header.
            if (typeof(T) == typeof(time_flow))
            {
                m_Editor = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.web_editor_support_work_description), 0);

                // Only the frame label is cut to 300 characters; tapping the frame inserts the
                // full, untrimmed subject. This branch requires m_TimeFlowObj and its
                // c_incident_id to be non-null.
                string subTxt = Utils.TrimText(m_TimeFlowObj.c_incident_id.subject, 300);
                m_IncidentTextFrame.AddLabelLine(subTxt, "", false, false);
                m_IncidentTextFrame.AddSeparator();

                m_IncidentTextFrame.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SetIncidentText()) });

                // The stored work description becomes the starting text, so template insertions
                // are appended after it.
                m_Editor.SetEditorText(m_TimeFlowObj.work_description_rich_text_id);
            }
            else
            {
                // In this case the pickers and frame are built but never visible, and
                // m_TimeFlowObj is not read.
                headerLayout.IsVisible = false;
                m_Editor = new TELRIRIXEditorLayout(TranslationManager.GetTranslation(TranslationType.web_editor_support_work_description), 250);
            }

            StackLayout layout = new StackLayout { Padding = new Thickness(0, 5, 0, 0) };
            layout.Children.Add(headerLayout);
            layout.Children.Add(m_Editor);
            // A trailing newline label that adds blank space below the editor inside the scroll
            // view.
            layout.Children.Add(new TELRIRIXLabel("\n", false, false));

            Content = new ScrollView
            {
                Content = layout
            };
        }

        public override void RenderToolbar()
        {
            ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Common_Save), "control_save.png", () => OnSaveButtonClicked(), ToolbarItemOrder.Primary, 1));
        }

        public override void RenderTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Same effect as RenderTitle, exposed publicly so callers can change the title after
        /// construction.
        /// </summary>
        public void SetTitleText(string txt)
        {
            Title = txt;
        }

        private void SetTextFromTextPicker(object sender)
        {
            SetTextFromPicker(m_TextListPicker);
        }

        private void SetTextFromRoomPicker(object sender)
        {
            SetTextFromPicker(m_RoomListPicker);
        }

        /// <summary>
        /// Appends the picker's right-label text on a new line, for example editor "Leak found"
        /// plus template "Room 4" gives "Leak found\nRoom 4". An empty editor takes the template
        /// text alone, and an empty template leaves the editor unchanged.
        /// </summary>
        private void SetTextFromPicker(object sender)
        {
            TELRIRIXSelectListObjectLayout<rich_text_template> picer = (TELRIRIXSelectListObjectLayout<rich_text_template>)sender;
            if (picer != null)
            {
                string text = picer.GetRightLabelText();
                if (!string.IsNullOrEmpty(text))
                {
                    string rawValue = m_Editor.GetEditorText();
                    if (!string.IsNullOrEmpty(rawValue))
                    {
                        text = rawValue + "\n" + text;
                    }

                    m_Editor.SetEditorText(text);
                }
            }
        }

        /// <summary>
        /// Same append rule as SetTextFromPicker, using the incident subject; an empty subject
        /// changes nothing.
        /// </summary>
        private void SetIncidentText()
        {
            string text = m_TimeFlowObj.c_incident_id.subject;
            if (!string.IsNullOrEmpty(text))
            {
                string rawValue = m_Editor.GetEditorText();
                if (!string.IsNullOrEmpty(rawValue))
                {
                    text = rawValue + "\n" + text;
                }

                m_Editor.SetEditorText(text);
            }
        }

        /// <summary>
        /// The page is popped first and the callback runs afterwards, so the handler sees the
        /// editor's final text but the page is already off the navigation stack.
        /// </summary>
        public void OnSaveButtonClicked()
        {
            PopPage();
            DoGetUpdateStatus?.Invoke(m_Editor.GetEditorText());
        }
    }


}
