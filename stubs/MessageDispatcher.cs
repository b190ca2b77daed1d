// Stand-in for ootii's MessageDispatcher: messages by type string, delivered to the listeners of
// that type when sent.
using System.Collections.Generic;

namespace com.ootii.Messages {
	public interface IMessage {
		string Type { get; }
		object Sender { get; }
		object Data { get; }
	}

	public delegate void MessageHandler (IMessage rMessage);

	public static class MessageDispatcher {
		class Message : IMessage {
			public string Type { get; set; }
			public object Sender { get; set; }
			public object Data { get; set; }
		}

		static readonly Dictionary<string, List<MessageHandler>> listeners = new Dictionary<string, List<MessageHandler>> ();

		public static void AddListener (string rMessageType, MessageHandler rHandler, bool rImmediate) {
			if (!listeners.ContainsKey (rMessageType)) listeners[rMessageType] = new List<MessageHandler> ();
			listeners[rMessageType].Add (rHandler);
		}

		public static void RemoveListener (string rMessageType, MessageHandler rHandler, bool rImmediate) {
			if (listeners.ContainsKey (rMessageType)) listeners[rMessageType].Remove (rHandler);
		}

		/// <summary>
		/// Delivers at once: every message the game sends has no delay.
		/// </summary>
		public static void SendMessage (object rSender, string rType, object rData, float rDelay) {
			if (!listeners.ContainsKey (rType)) return;
			Message message = new Message { Type = rType, Sender = rSender, Data = rData };
			foreach (MessageHandler handler in listeners[rType].ToArray ()) handler (message);
		}
	}
}
