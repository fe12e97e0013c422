/*
 * Lets the user pick one data class from the DorveRio.BaseObjects assembly and opens a
 * TableContentViewer for it. RenderPage fills a hidden picker with short type names and a second
 * list with their assembly-qualified names at the same positions. A tap on the title frame opens
 * the picker, and the label echoes the choice. The toolbar action uses the picker's selected index
 * in both lists, so the two must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorveRio.BaseObjects.Translation;
using DorveRio.Do;
using DorveRio.Ui.Component;
using DorveRio.Ui.Pages.TilePage;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages.SettingPage
{
    public class TableContentViewerSettings : Extensions.TELRIRIXContentPage
    {
        /// <summary>
        /// Never shown itself, because IsVisible is false; the frame tap opens it by focusing it.
        /// </summary>
        private TELRIRIXPicker m_ClassPicker;
        private TELRIRIXLabel m_ClassLabel;

        /// <summary>
        /// Assembly-qualified name for each picker item at the same index; the viewer receives both
        /// the short name and the qualified name.
        /// </summary>
        private List<string> m_AssemblyQualifiedNameList;

        public TableContentViewerSettings()
        {
            m_ClassPicker = new TELRIRIXPicker("") { Title = TranslationManager.GetTranslation(TranslationType.TableOverviewSettings_TableName), IsVisible = false };
            // Shows the New translation until a class is picked.
            m_ClassLabel = new TELRIRIXLabel("", false, false) { Text = TranslationManager.GetTranslation(TranslationType.GeneralUI_New) };
            m_AssemblyQualifiedNameList = new List<string>();

            RenderTitle(TranslationManager.GetTranslation(TranslationType.TableOverviewSettings_PageTitle));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            // After this the fields are null, so the page cannot be rendered or load data again.
            m_ClassPicker = null;
            m_ClassLabel = null;
            m_AssemblyQualifiedNameList = null;
        }

        public override void RenderPage()
        {
            // Lists every type under the DorveRio.Do namespace of the DorveRio.BaseObjects
            // assembly; types with the same short name are added once, keeping the picker and the
            // qualified name list index-aligned.
            foreach (Type t in System.Reflection.Assembly.Load(new System.Reflection.AssemblyName("DorveRio.BaseObjects")).GetTypes())
            {
                // StartsWith also matches types in namespaces nested below DorveRio.Do. The
                // Contains check skips any later type whose short name is already listed, so only
                // the first type found under a name can be picked.
                if (t.FullName.StartsWith("DorveRio.Do.") && !m_ClassPicker.Items.Contains(t.Name))
                {
                    m_ClassPicker.Items.Add(t.Name);
                    m_AssemblyQualifiedNameList.Add(t.AssemblyQualifiedName);
                }
            }


            TELRIRIXTitleFrame class_title_frame = new TELRIRIXTitleFrame(TranslationManager.GetTranslation(TranslationType.TableOverviewSettings_TableName), TranslationManager.GetTranslation(TranslationType.GeneralUI_Value), "");
            class_title_frame.AddView(m_ClassLabel);
            class_title_frame.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnClassFrameClicked())
            });

            //************************************

            StackLayout stack = new StackLayout { Spacing = 5 };
            stack.Children.Add(class_title_frame);

            stack.Children.Add(m_ClassPicker);

            //************************************
            base.Content = new ScrollView { Content = stack };
        }

        public override void RenderTitle(string title)
        {
            base.Title = title;
        }

        public override void RenderToolbar()
        {
            base.ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.TableOverview_LoadData), "control_book.png", () =>
            {
                SetParameters();
            }, priority: 1, order: ToolbarItemOrder.Primary));
        }


        private void OnClassFrameClicked()
        {
            // Focusing the invisible picker opens its selection UI; the handler copies the chosen
            // item text into the visible label.
            m_ClassPicker.Focus();
            m_ClassPicker.SelectedIndexChanged += (o, a) =>
            {
                m_ClassLabel.Text = m_ClassPicker.Items[m_ClassPicker.SelectedIndex];
            };
        }

        private void SetParameters()
        {
            // Nothing happens while no item is picked (SelectedIndex is -1). With index 3
            // selected, item 3 and qualified name 3 go to the viewer.
            if (m_ClassPicker.SelectedIndex >= 0)
                PushPage(new TableContentViewer(m_ClassPicker.Items[m_ClassPicker.SelectedIndex], m_AssemblyQualifiedNameList[m_ClassPicker.SelectedIndex]));
        }
    }
}
