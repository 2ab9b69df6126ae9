using System.Net;
using System.Net.Mail;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Sends e-mail through an SMTP server.
    /// </summary>
    public class Mailer
    {
        /// <summary>
        /// Sends an HTML message with the given attachments (missing or empty names are skipped)
        /// through the SMTP host, signing in with the user name and password.
        /// </summary>
        public void SendMail(string pstrFrom, string pstrTo, string pstrSubject, string pstrBody, string pstrSmtpHost,
            bool pblnEnableSsl, int pintPort, string[] pstrAttachments, string pstrUserName, string pstrPassword)
        {
            using (MailMessage lMessage = new MailMessage(pstrFrom, pstrTo, pstrSubject, pstrBody))
            using (SmtpClient lClient = new SmtpClient(pstrSmtpHost, pintPort))
            {
                lMessage.IsBodyHtml = true;
                if (pstrAttachments != null)
                {
                    foreach (string lstrFile in pstrAttachments)
                    {
                        if (!string.IsNullOrEmpty(lstrFile) && System.IO.File.Exists(lstrFile))
                            lMessage.Attachments.Add(new Attachment(lstrFile));
                    }
                }

                lClient.EnableSsl = pblnEnableSsl;
                lClient.Credentials = new NetworkCredential(pstrUserName, pstrPassword);
                lClient.Send(lMessage);
            }
        }
    }
}
