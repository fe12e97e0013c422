/*
 * Maps a table object to its detail page: tickets, appointments, tasks, articles, customers and
 * addresses each get their own page. isNew selects the creation page for appointments and
 * customers. The optional scheduler appointment is passed only to the ticket and existing-customer
 * pages. A null obj or any other type returns null, so callers must check the result.
 */
using DorveRio.Common;
using DorveRio.Do;
using DorveRio.Repositories;
using DorveRio.Ui.Pages;
using DorveRio.Ui.Pages.SchedulerPage;
using Calnotor.ERP.Shared;
using Calnotor.TableObjects;

namespace DorveRio.Ui
{
    public static class PageManager
    {
        public static DorveRio.Ui.Extensions.TELRIRIXContentPage GetDetailPage<T>(T obj, bool isNew = false, scheduler_appointment scheduler = null) where T : class, ITableObject
        {
            Extensions.TELRIRIXContentPage nextPage = null;

            // The type tests run in order and the first match wins. Since "is" is false for null,
            // the cast after a successful test cannot give null.
            if (obj is c_incident )
            {
                var incident = obj as c_incident;

                if (incident != null)
                {
                    nextPage = new CIncidentPage(incident, scheduler);
                }
            }
            else if (obj is scheduler_appointment)
            {
                var appoint = obj as scheduler_appointment;

                if (appoint != null)
                {
                    // isNew true opens NewAppointmentPage with the given appointment; false opens
                    // SchedulerAppPage for viewing.
                    if (isNew)
                    {
                        nextPage = new NewAppointmentPage(appoint);
                    }
                    else
                    {
                        nextPage = new SchedulerAppPage(appoint);
                    }
                }
            }
            else if (obj is scheduler_task)
            {
                var task = obj as scheduler_task;

                if (task != null)
                {
                    // The task page receives only the task's incident and customer ids, not the
                    // task object itself.
                    nextPage = new SchedulerTaskPage(task.c_incident_id, task.customer_id);
                }
            }
            else if (obj is article)
            {
                var article = obj as article;

                if (article != null)
                {
                    nextPage = new ArticlePage(article);
                }
            }
            else if (obj is customer)
            {
                var cust = obj as customer;

                if (cust != null)
                {
                    // An existing customer gets CustomerPage with the scheduler. For a new one,
                    // NewCustomerPage receives neither cust nor scheduler.
                    if (!isNew)
                    {
                        nextPage = new CustomerPage(cust, scheduler);
                    }
                    else
                    {
                        nextPage = new NewCustomerPage();
                    }
                }
            }
            else if (obj is address && obj as address != null)
            {
                // Any address yields NewAddressPage, whatever isNew says, and the address itself
                // is not passed on.
                nextPage = new NewAddressPage();
            }

            return nextPage;
        }
    }
}
