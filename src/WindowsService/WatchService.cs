using System.ServiceProcess;
using System.Threading;
using SylaRio;

namespace WindowsService
{
	public class WatchService : ServiceBase
	{
		private Worker worker;
		private Thread thread;

		public WatchService()
		{
			// Must equal the installer's ServiceName
			this.ServiceName = "TORMENEX easyPDF Server";
		}

		// The worker runs on its own thread until OnStop asks it to end
		protected override void OnStart(string[] args)
		{
			this.worker = new Worker();
			this.thread = new Thread(new ThreadStart(this.worker.Run));
			this.thread.Start();
		}

		protected override void OnStop()
		{
			this.worker.RequestStop();
			this.thread.Join();
		}

		static void Main()
		{
			ServiceBase.Run(new WatchService());
		}
	}
}
