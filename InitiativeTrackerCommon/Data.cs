using System.Configuration;

namespace InitiativeTrackerCommon
{
    public static class Data
    {
        /// <summary>
        /// The tracker web service's address, from the ServiceUrl setting of the program's App.config.
        /// </summary>
        public static string ServiceUrl => ConfigurationManager.AppSettings["ServiceUrl"];
    }
}
