/*
 * Sends mail through the platform's compose screen. One EmailMessage, with its body format fixed
 * in the constructor, is reused and refilled on every SendEMail call. Failures are written to
 * SaveErrorJournal instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace DorveRio.Common
{
    public class EMailManager
    {
        /// <summary>
        /// State carries over between calls, and SendEMail overwrites subject, body, recipients and
        /// attachments each time.
        /// </summary>
        private EmailMessage m_EmailMessage;

        public EMailManager(EmailBodyFormat mailFormat)
        {
            m_EmailMessage = new EmailMessage
            {
                BodyFormat = mailFormat
            };
        }

        /// <summary>
        /// attachmentPath may be null for no attachments. Returns true in every case, including
        /// after a logged failure, so the result does not tell whether composing worked.
        /// </summary>
        public async Task<bool> SendEMail(string subject, string body, List<string> recipients, List<string> attachmentPath = null)
        {
            try
            {
                m_EmailMessage.Subject = subject;
                m_EmailMessage.Body = body;
                m_EmailMessage.To = recipients;
                m_EmailMessage.Attachments.Clear();

                if (attachmentPath != null)
                {
                    foreach (var ap in attachmentPath)
                    {
                        // Attachments from earlier sends are cleared above, so each send carries
                        // only its own attachments.
                        m_EmailMessage.Attachments.Add(new EmailAttachment(ap));
                    }
                }

                // Opens the device's compose screen and does not confirm that the mail was
                // actually sent.
                await Email.ComposeAsync(m_EmailMessage);
            }
            catch (FeatureNotSupportedException fbsEx)
            {
                // FeatureNotSupportedException, raised when the device has no email support, is
                // logged like any other error: the first attachment, if any, then the message.
                if (m_EmailMessage.Attachments.Count > 0)
                {
                    SaveErrorJournal.SaveError(m_EmailMessage.Attachments[0] + "\n" + fbsEx.Message);
                }
                else
                {
                    SaveErrorJournal.SaveError(fbsEx.Message);
                }
            }
            catch (Exception ex)
            {
                if (m_EmailMessage.Attachments.Count > 0)
                {
                    SaveErrorJournal.SaveError(m_EmailMessage.Attachments[0] + "\n" + ex.Message);
                }
                else
                {
                    SaveErrorJournal.SaveError(ex.Message);
                }
            }
            return true;
        }
    }
}
