// Stand-in for the web analytics client: each call prints one line with the client id. Nothing is sent.
using System;

namespace com.tinylabproductions.google_universal_analytics {
	public class Client {
		string clientId;

		public Client(string trackingId, string clientId, string appName, string appVersion) {
			this.clientId = clientId;
			Print("client for " + trackingId + ", " + appName + " " + appVersion);
		}

		public static string randomClientId { get { return Guid.NewGuid().ToString(); } }

		public void SessionStart() {
			Print("session start");
		}

		public void SessionEnd() {
			Print("session end");
		}

		public void Event(string category, string action, string label, int value) {
			Print("event " + category + ", " + action + ", " + label + ", " + value);
		}

		void Print(string what) {
			Console.WriteLine("Analytics " + clientId + ": " + what);
		}
	}
}
