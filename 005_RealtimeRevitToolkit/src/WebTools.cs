using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Reads the toolkit's last-update note from the help site.
    /// </summary>
    public static class WebTools
    {
        private const string m_strLastUpdateURL = "https://help.example/cadbim_toolkit/help_files/LastUpdate.txt";

        /// <summary>
        /// The update note's text, or why it could not be read.
        /// </summary>
        public static string GetLastUpdate()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadString(m_strLastUpdateURL);
                }
            }
            catch (Exception ex)
            {
                return "Unable to check for updates: " + ex.Message;
            }
        }

        public static async Task<string> GetLastUpdateAsync()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    return await client.GetStringAsync(m_strLastUpdateURL);
                }
            }
            catch (Exception ex)
            {
                return "Unable to check for updates: " + ex.Message;
            }
        }
    }
}
