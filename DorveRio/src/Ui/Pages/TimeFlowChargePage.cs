/*
 * Shows a page for creating or editing a time_flow_charge, which is an article and a quantity
 * booked against a time_flow of a c_incident. The constructor builds an amount entry and an
 * article picker filtered to the incident's company, then renders the title, the toolbar and the
 * content. RenderPage fills the controls from an existing charge and locks them once that charge's
 * time flow is closed. Save checks that an article is chosen, resolves or creates the time flow,
 * and writes a new or edited charge in one write transaction. Delete asks for confirmation before
 * removing the charge; both actions pop the page.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using DorveRio.Ui.Component;
using DorveRio.Ui.Extensions;
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;
using DorveRio.Ui.Layout.Template;

  

namespace DorveRio.Ui.Pages 
{  
    public class TimeFlowChargePage : TELRIRIXContentPage 
    {
        /// <summary>
        /// Must not be null: the constructor reads its company_id for the article filter, and save
        /// copies that company onto new charges.
        /// </summary>
        private c_incident m_CIncidentObject;
        private time_flow m_TimeFlowObject;
        private time_flow_charge m_TimeFlowChargeObject;

        private TELRIRIXEntryLayout m_Quantity;
        private TELRIRIXSelectListObjectLayout<article> m_ArticlePicker;

        /// <summary>
        /// Invoked after PopPage on every successful save and on a confirmed delete, so the caller
        /// can refresh its list.
        /// </summary>
        public Action DoGetUpdateStatus;

		/// <summary>
		/// A null charge means a new charge is created on save; a null time flow means save finds
		/// or creates one for the incident.
		/// </summary>
		public TimeFlowChargePage(c_incident cincidentObject, time_flow timeFlowObject = null, time_flow_charge timeFlowChargeObject = null) 
        { 
            m_CIncidentObject = cincidentObject;
            m_TimeFlowObject = timeFlowObject;
            m_TimeFlowChargeObject = timeFlowChargeObject;

            m_Quantity = new TELRIRIXEntryLayout(TranslationManager.GetTranslation(TranslationType.Amount), Keyboard.Numeric, "", "");

            m_ArticlePicker = new TELRIRIXSelectListObjectLayout<article>(TranslationManager.GetTranslation(TranslationType.SelectArticle), TranslationManager.GetTranslation(
                TranslationType.Select), TranslationManager.GetTranslation(TranslationType.SelectArticle), true);
            // The picker lists ArticleCharge items of the charge article type, restricted to the
            // incident's company.
            m_ArticlePicker.SetSelectListPageInfo(RepositoryItem.ArticleCharge,
                ArticleChargeTemplate.GetTemplate(true), Calnotor.ERP.Shared.ArticleType.Charge,
                new ArticleChargeFilterContext() { FilterCompanyObj = m_CIncidentObject.company_id });

            // All fields must be assigned first, because the toolbar and the page both read them;
            // the toolbar must also come before RenderPage, which may clear it.
            RenderTitle(TranslationManager.GetTranslation(TranslationType.Charge));
            RenderToolbar();
            RenderPage();
		}

        public override void DisposePage()
        {
            m_CIncidentObject = null;
            m_TimeFlowObject = null;
            m_TimeFlowChargeObject = null;
            m_Quantity = null;
            m_ArticlePicker = null;
        }

        public override void RenderPage()
        {
            if (m_TimeFlowChargeObject != null)
            {
                // The picker label shows the article number and rich_text_id1 on two lines.
                m_ArticlePicker.SetSelectedObject(m_TimeFlowChargeObject.article_id, String.Format("{0}\n{1}",
                    m_TimeFlowChargeObject.article_id.number, m_TimeFlowChargeObject.article_id.rich_text_id1));
                // A quantity of zero or less leaves the amount entry empty instead of showing "0".
                if (m_TimeFlowChargeObject.quantity > 0)
                {
                    m_Quantity.SetTextValue(m_TimeFlowChargeObject.quantity.ToString());
                }

                // This checks the charge's own time_flow_id, not m_TimeFlowObject, so a closed
                // flow locks both controls and removes the Save and Delete buttons that
                // RenderToolbar already added.
                if (m_TimeFlowChargeObject.time_flow_id.closed_state == Calnotor.ERP.Shared.ClosedStateType.Yes)//Abgeschlossen
                {
                    m_ArticlePicker.SetToUnEnabled(false); 
                    m_Quantity.SetEntryEnable(false);
                    ToolbarItems.Clear();
                }
            }

			Content = new ScrollView() {
				Content = new StackLayout() {
					Padding = new Thickness(0, 5, 0, 0),
					Spacing = 1,
					Children = {
                        m_ArticlePicker,
						m_Quantity
					}
				}
			};
		}

		public override void RenderToolbar()
		{
			// Delete appears only when editing an existing charge whose time flow was passed in
			// and is still open; an existing charge without a time flow gets no Delete button.
			if (m_TimeFlowChargeObject != null && m_TimeFlowObject != null && m_TimeFlowObject.closed_state == Calnotor.ERP.Shared.ClosedStateType.No)
                    ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Delete),
                                                        "control_deletebasket.png",
														new Action(OnDeleteButtonClicked), ToolbarItemOrder.Primary, 0));

			// Save appears for a new context (no time flow) or an open time flow.
			if (m_TimeFlowObject == null || (m_TimeFlowObject != null && m_TimeFlowObject.closed_state == Calnotor.ERP.Shared.ClosedStateType.No))
				ToolbarItems.Add(new ToolbarItem(TranslationManager.GetTranslation(TranslationType.Save),
													"control_save.png",
                                                    new Action(OnSaveButtonClicked), ToolbarItemOrder.Primary, 1));
                
		}

		public override void RenderTitle(string title)
		{
			Title = title;
		}

		public void OnSaveButtonClicked()
		{
            // The alert is not awaited; the method returns at once and nothing is written.
            if (m_ArticlePicker.GetSelectedObject() == null)
            {
                DisplayAlert(TranslationManager.GetTranslation(TranslationType.Notice), 
                             TranslationManager.GetTranslation(TranslationType.NoArticleSelected),
                             TranslationManager.GetTranslation(TranslationType.Ok));
                return;
            }

            time_flow timeFlowObject = null;
            if (m_TimeFlowObject == null)
            {
                // This runs outside the write transaction below.
                timeFlowObject = TimeFlowRepository.FindOrCreateObject(m_CIncidentObject);
			}
            else
            {
                timeFlowObject = m_TimeFlowObject;
            }

            article article = m_ArticlePicker.GetSelectedObject();
            double quantity = m_Quantity.GetDoubleValue();

			using (var transaction = CommonSettings.DbRepository.BeginWrite())
			{
				//NEUANLAGE
				if (m_TimeFlowChargeObject == null)
				{
					var timeFlowChargeObj = new time_flow_charge()
					{
						company_id = m_CIncidentObject.company_id,
						time_flow_id = timeFlowObject,
						article_id = article        
					};        
					// For a new charge, a non-positive amount leaves quantity at its default.
					if (quantity > 0) timeFlowChargeObj.quantity = quantity;
					CommonSettings.DbRepository.SaveObj(timeFlowChargeObj);
                }
				//EDIT
				else
				{
                    m_TimeFlowChargeObject.article_id = article;
					// When editing, the amount is written as entered, so a zero or empty amount
					// overwrites the old quantity.
					m_TimeFlowChargeObject.quantity = quantity;
					CommonSettings.DbRepository.SaveObj(m_TimeFlowChargeObject);
				}

				transaction.Commit();
			}

			PopPage();
            DoGetUpdateStatus?.Invoke();
		}

        public async void OnDeleteButtonClicked()
        {
            // Waits for the user's choice; Yes gives true.
            bool isOk = await DisplayAlert(TranslationManager.GetTranslation(TranslationType.Delete),
                TranslationManager.GetTranslation(TranslationType.ConfirmDelete),
                TranslationManager.GetTranslation(TranslationType.Yes),
				TranslationManager.GetTranslation(TranslationType.Cancel));

            if (isOk)
            {
				if (m_TimeFlowChargeObject != null)
				{
					using (var transaction = CommonSettings.DbRepository.BeginWrite())
					{
						CommonSettings.DbRepository.Remove(m_TimeFlowChargeObject);
						transaction.Commit();
					}
				}
                DoGetUpdateStatus?.Invoke();
            }
            // The page closes whether the user confirmed or cancelled.
            PopPage();
        }

	}
} 
