// Stand-in for the tracker web service that InitiativeTracker publishes to: it can't be had here.
// It hosts IInitiativeTrackerService at Data.ServiceUrl (src/App.config), hands out tracker ids,
// checks each update's id and password, keeps each tracker's latest list and prints one line per
// update. Viewers are not served.
using InitiativeTrackerCommon;
using InitiativeTrackerCommon.InitiativeTrackerService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

namespace InitiativeTrackerService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class TrackerService : IInitiativeTrackerService
    {
        private readonly Dictionary<int, string> _passwords = new Dictionary<int, string>();
        private readonly Dictionary<int, SerialObject> _latest = new Dictionary<int, SerialObject>();

        public int RegisterTracker(string password)
        {
            int trackerId = _passwords.Count + 1;
            _passwords[trackerId] = password;
            Console.WriteLine("Tracker " + trackerId + " registered");
            return trackerId;
        }

        public void UpdateTracker(int trackerId, string password, byte[] data)
        {
            if (!_passwords.TryGetValue(trackerId, out string known) || known != password)
            {
                throw new FaultException("Unknown tracker id or wrong password");
            }

            SerialObject so = Serials.DeserializeBytes(data);
            _latest[trackerId] = so;
            Console.WriteLine("Tracker " + trackerId + ": " +
                              string.Join(", ", so.Creatures.Select(c => (c.Init + " " + c.Name + " " + c.Notes).Trim())));
        }
    }

    public static class Program
    {
        public static void Main()
        {
            // The creatures read from each update are Controls; without this, making one would give
            // its WCF thread a WinForms SynchronizationContext that has no message loop to run replies.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (var host = new ServiceHost(new TrackerService()))
            {
                host.AddServiceEndpoint(typeof(IInitiativeTrackerService), new BasicHttpBinding(), Data.ServiceUrl);
                host.Open();
                Console.WriteLine("Tracker service stand-in listening at " + Data.ServiceUrl);
                Console.Out.Flush();
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
