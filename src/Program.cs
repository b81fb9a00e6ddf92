/*
 * Starts or stops one of two Windows services, chosen by a single command-line switch, and reports
 * the result as the exit code. Main maps the lowercased switch to a service name and a direction.
 * ControlAutoMateService then sends the request and waits up to two minutes for the matching
 * status. Exit code 0 means the requested state was reached.
 */
using System;
using System.ServiceProcess;

namespace EventMonitorCtrl
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            bool status = false;

            // Any other argument count, or an unknown switch, leaves status false, so the process
            // returns 1.
            if (args.Length == 1)
            {
                string bpaAgent = "AMAgent2022";
                string bpaServer = "Automate2022";
                // Lowercasing makes switches case-insensitive, so "/STOPAM" matches "/stopam".
                string command = args[0].ToLower();

                if (command == "/startbpaagent")
                {
                    status = ControlAutoMateService(bpaAgent, true);
                }
                else if (command == "/stopbpaagent")
                {
                    status = ControlAutoMateService(bpaAgent, false);
                }
                else if (command == "/startam")
                {
                    status = ControlAutoMateService(bpaServer, true);
                }
                else if (command == "/stopam")
                {
                    status = ControlAutoMateService(bpaServer, false);
                }
            }
            if (status == true) return 0;
            else return 1;
        }

        private static bool ControlAutoMateService(string ServiceName, bool StartIt)
        {
            bool status = false;

            ServiceController Automation = new ServiceController();
            Automation.ServiceName = ServiceName;

            // Any exception from Start, Stop or WaitForStatus, such as an unknown service name or
            // a timeout, is swallowed, so status stays false.
            try
            {
                if (StartIt == true)
                {
                    Automation.Start();
                    // A service that never reaches Running times out, giving exit code 1.
                    Automation.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(2));
                    if (Automation.Status == ServiceControllerStatus.Running) status = true;
                }
                else
                {
                    Automation.Stop();
                    Automation.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(2));
                    if (Automation.Status == ServiceControllerStatus.Stopped) status = true;
                }
            }
            catch
            {
            }

            return status;
        }
    }
}
