using System.Configuration.Install;
using System.ServiceProcess;
using System.ComponentModel;

namespace WindowsService
{
	#region INSTALLER
	[RunInstaller(true)]
	public class WindowsServiceInstaller : Installer
	{
		public WindowsServiceInstaller()
		{
			ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();
			ServiceInstaller serviceInstaller = new ServiceInstaller();

			// Service will run under system account
			processInstaller.Account = ServiceAccount.LocalSystem;

			processInstaller.Username = null;
			processInstaller.Password = null;

			// Service will have Display Name and Service Name
			serviceInstaller.DisplayName	= "TORMENEX easyPDF Server";
			serviceInstaller.StartType		= ServiceStartMode.Automatic;

			// ServiceName must equal those on ServiceBase derived classes
			serviceInstaller.ServiceName	= "TORMENEX easyPDF Server";

			// Add installers to collection.
			Installers.Add(processInstaller);
			Installers.Add(serviceInstaller);
		}
	}
	#endregion
}
