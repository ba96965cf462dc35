using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// One cached call (e.g. a photo's info): the id its cache items carry and when it was made.
	/// Removing it from the index invalidates those items.
	/// </summary>
	[Serializable]
	public sealed class CallDetails
	{
		[XmlAttribute("key")]
		public string Key;
		[XmlAttribute("id")]
		public string CallID;
		[XmlAttribute("date")]
		public DateTime DateCalled;

		public CallDetails()
		{
		}

		public CallDetails(string callId, DateTime dateCalled)
		{
			this.CallID = callId;
			this.DateCalled = dateCalled;
		}
	}

	/// <summary>
	/// The cached calls by call key; saved as the cache folder's index file.
	/// </summary>
	[Serializable]
	[XmlRoot("calls")]
	public sealed class CallDetailsIndex
	{
		private Dictionary<string, CallDetails> calls = new Dictionary<string, CallDetails>();

		[XmlElement("call")]
		public CallDetails[] Calls
		{
			get
			{
				List<CallDetails> list = new List<CallDetails>();
				foreach (KeyValuePair<string, CallDetails> pair in calls)
				{
					pair.Value.Key = pair.Key;
					list.Add(pair.Value);
				}
				return list.ToArray();
			}
			set
			{
				calls.Clear();
				if (value != null)
				{
					foreach (CallDetails details in value)
						calls[details.Key] = details;
				}
			}
		}

		public Dictionary<string, CallDetails> GetCalls()
		{
			return calls;
		}
	}
}
