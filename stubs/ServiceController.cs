// Stands in for the Windows service control manager off Windows. Each installed service is a file
// named after it in the folder that SERVICES_DIR names, holding its status: Stopped or Running.
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, Running = 4 }

    public class ServiceController
    {
        public string ServiceName { get; set; }

        private string StatusFile
        {
            get
            {
                string file = Path.Combine(Environment.GetEnvironmentVariable("SERVICES_DIR"), ServiceName);
                if (!File.Exists(file)) throw new InvalidOperationException(ServiceName + " is not installed.");
                return file;
            }
        }

        public ServiceControllerStatus Status
        {
            get { return Enum.Parse<ServiceControllerStatus>(File.ReadAllText(StatusFile).Trim()); }
        }

        /// <summary>
        /// Start writes Running at once, with no StartPending in between as the real class has, and
        /// Status rereads the file each time instead of caching until Refresh.
        /// </summary>
        public void Start() { Change(ServiceControllerStatus.Stopped, ServiceControllerStatus.Running); }

        public void Stop() { Change(ServiceControllerStatus.Running, ServiceControllerStatus.Stopped); }

        private void Change(ServiceControllerStatus from, ServiceControllerStatus to)
        {
            if (Status != from) throw new InvalidOperationException(ServiceName + " is not " + from + ".");
            File.WriteAllText(StatusFile, to.ToString());
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow > deadline) throw new TimeoutException();
                Thread.Sleep(250);
            }
        }
    }
}
