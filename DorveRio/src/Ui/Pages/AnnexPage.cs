/*
 * Provides attachment deletion helpers and a page that steps through an incident's attachments one
 * at a time. FileRefHelper deletes an attachment's local file, then its file_id and file_ref
 * records in one write transaction, either from a given file_ref or after looking one up by
 * incident and file name. AnnexViewPage loads all attachments of the incident and starts at the
 * given file_ref if it is in the list. It shows the current image with its name, and the plus and
 * minus buttons share ShowImage, which moves forward or back with wrap-around.
 */
using DorveRio.BaseObjects.Translation;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Ui.Layout;
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace DorveRio.Ui.Pages
{
    public static class FileRefHelper
    {
        /// <summary>
        /// The file on disk is deleted first, and then both records are removed and committed
        /// together in one transaction.
        /// </summary>
        public static void DeleteAnnexData(file_ref fileRefObj)
        {
            DependencyService.Get<INativeFunctions>().DeleteFileFromDoc(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, fileRefObj.file_id.filename), true);
            using (var trans = CommonSettings.DbRepository.BeginWrite())
            {
                CommonSettings.DbRepository.Remove(fileRefObj.file_id);
                CommonSettings.DbRepository.Remove(fileRefObj);
                trans.Commit();
            }
        }

        public static void DeleteAnnexData(c_incident incidentObj, string fileName)
        {
            // If no file_ref matches the incident and file name, nothing is deleted.
            var fileRefObj = FileRefRepository.GetFileRefFromCIncident(incidentObj,fileName);
            if (fileRefObj != null)
                DeleteAnnexData(fileRefObj);
        }
    }
    public class AnnexViewPage : TELRIRIXContentPage
    {
        c_incident m_CIncidentObject;
        file_ref m_FileRefObject;
        /// <summary>
        /// Holds all attachments of the incident, loaded in RenderPage; m_ItemIndex is the position
        /// of the shown one within it.
        /// </summary>
        IQueryable<file_ref> m_QueryItems;
        int m_ItemIndex;

        TELRIRIXButton m_NextButton;
        TELRIRIXButton m_PreviewButton;
        Image m_Image;
        TELRIRIXLabel m_ImageName;


        public AnnexViewPage(c_incident incidentObj, file_ref fileRefObj = null, bool isFromDb = false)
        {
            m_CIncidentObject = incidentObj;
            m_FileRefObject = fileRefObj;
            m_ItemIndex = 0;

            m_NextButton = new TELRIRIXButton()
            {
                Text = "+",
                HeightRequest = 70,
                WidthRequest = 70,
                FontAttributes = FontAttributes.Bold

            };
            // Both buttons call ShowImage, which tells them apart by reference.
            m_NextButton.Clicked += ShowImage;

            m_PreviewButton = new TELRIRIXButton()
            {
                Text = "-",
                HeightRequest = 70,
                WidthRequest = 70,
                FontAttributes = FontAttributes.Bold

            };
            m_PreviewButton.Clicked += ShowImage;
            m_Image = new Image()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
            };
            m_ImageName = new TELRIRIXLabel("")
            {
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = Fontsheet.GetFontSize(FontSizeType.Label)
            };

            RenderTitle(TranslationManager.GetTranslation(TranslationType.Attachment));
            RenderToolbar();
            RenderPage();
        }

        public override void DisposePage()
        {
            m_NextButton = null;
            m_PreviewButton = null;
            m_Image = null;
            m_ImageName = null;
        }

        public override void RenderPage()
        {
            m_QueryItems = FileRefRepository.GetAllIncidentFile(m_CIncidentObject);

            var innerView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 20,
                Children = {
                    m_PreviewButton,
                    m_NextButton
                }
            };

            // With one attachment or none, the navigation buttons are hidden. Otherwise, a given
            // file_ref sets the start index, and IndexOf returns -1 when it is not in the list.
            if (m_QueryItems.Count() <= 1)
            {
                innerView.IsVisible = false;
            }
            else if (m_FileRefObject != null)
            {
                // The start index is set here, and the image at it is shown below.
                m_ItemIndex = m_QueryItems.ToList().IndexOf(m_FileRefObject);
            }
            if (m_QueryItems.Count() > 0)
            {
                // A start item that was not found (-1) falls back to the first attachment.
                if (m_ItemIndex < 0)
                    m_ItemIndex = 0;
                // A null sender makes ShowImage display the current index without moving it.
                ShowImage(null, EventArgs.Empty);
            }

            var view = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = {
                    m_Image,
                    m_ImageName,
                    DataLayoutProvider.GetEmptyComponent(),
                    innerView
                }
            };

            Content = new ScrollView
            {
                Content = view,
            };
        }
        public override void RenderToolbar()
        {

        }
        public override void RenderTitle(string title)
        {
            Title = title;
        }
        void ShowImage(object buttonObj, EventArgs args)
        {
            if (buttonObj != null)
            {
                var btn = buttonObj as TELRIRIXButton;
                if (btn != null)
                {

                    // Wrap-around example: with 3 attachments the upper index is 2, so Next from 2
                    // goes to 0 and minus from 0 goes to 2.
                    var itemIndexUpcount = m_QueryItems.Count() - 1;
                    if (btn == m_NextButton)
                    {
                        m_ItemIndex++;
                        if (m_ItemIndex > itemIndexUpcount)
                            m_ItemIndex = 0;
                    }
                    else
                    {
                        m_ItemIndex--;
                        if (m_ItemIndex < 0)
                            m_ItemIndex = itemIndexUpcount;
                    }
                }
            }

            // The query is turned into a list on every call, so the item is taken from the
            // repository's current result.
            var itemObj = m_QueryItems.ToList().ElementAt(m_ItemIndex);
            var fileName = itemObj.file_id.name;
            var fileExt = Path.GetExtension(fileName).ToLower();

            // Only these extensions, compared in lower case, update the image and label; for any
            // other file, the previous image and name stay on screen.
            switch (fileExt)
            {
                case ".jpg":
                case ".jpeg":
                case ".bmp":
                case ".png":
                    // The image is loaded from the stored filename within the document folder.
                    m_Image.Source = ImageSource.FromFile(Path.Combine(CommonSettings.TELRIRIXMobilDocPath, itemObj.file_id.filename));
                    m_ImageName.Text = fileName;
                    break;
            }
        }
    }
}
