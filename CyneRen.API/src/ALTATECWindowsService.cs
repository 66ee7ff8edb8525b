/*
 * Runs the program as a Windows service and forwards each start, pause, continue and stop from the
 * Service Control Manager to an ALTATECServiceClass instance.
 */
using System.ServiceProcess;

namespace CyneRen.API
{
    /// <summary>
    /// The Windows service: each control command is handed on to the ALTATECServiceClass timer.
    /// </summary>
    public class ALTATECWindowsService : ServiceBase
    {
        private ALTATECServiceClass m_service;

        public ALTATECWindowsService()
        {
            ServiceName = "CyneRen.API";
            // Without this flag the Service Control Manager never delivers OnPause and OnContinue.
            CanPauseAndContinue = true;
        }

        public static void Main()
        {
            ServiceBase.Run(new ALTATECWindowsService());
        }

        protected override void OnStart(string[] args)
        {
            // A new instance is made on every start, and the other handlers act on that instance.
            m_service = new ALTATECServiceClass();
            m_service.StartService();
        }

        protected override void OnPause()
        {
            m_service.PauseService();
        }

        protected override void OnContinue()
        {
            m_service.ContinueService();
        }

        protected override void OnStop()
        {
            m_service.StopService();
        }
    }
}
