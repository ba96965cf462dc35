using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Dranefen.General;
using Dranefen.FlickrServices;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Settings of the Flickr panel: the accounts (tokens) and the current one, photos per page,
	/// the download folder, the reply cache folder, the API key and secret and the service address
	/// (REST, upload, authorization and photo images all follow it).
	/// </summary>
	public sealed class FlickrConfiguration : Configuration
	{
		// Names raised in ParameterChanged; FlickrPanel compares with the same literals.
		internal static readonly string PhotosPerPageName = TextCodec.DecodeBase64Unicode("UAByAGUAdgBpAGUAdwAuAFAAaABvAHQAbwBzAFAAZQByAFAAYQBnAGUA");
		internal static readonly string AllUserTokensName = TextCodec.DecodeBase64Unicode("QwBvAG4AbgBlAGMAdABpAG8AbgAuAEEAbABsAFUAcwBlAHIAVABvAGsAZQBuAHMA");
		internal static readonly string CurrentUserTokenName = TextCodec.DecodeBase64Unicode("QwBvAG4AbgBlAGMAdABpAG8AbgAuAEMAdQByAHIAZQBuAHQAVQBzAGUAcgBUAG8AawBlAG4A");
		internal const string ServiceAddressName = "Connection.ServiceAddress";
		internal const string ApiKeyName = "Connection.ApiKey";
		internal const string SharedSecretName = "Connection.SharedSecret";
		internal const string TargetStorageLocationName = "Download.TargetStorageLocation";
		internal const string CachingFolderName = "Connection.CachingFolder";

		private UserTokensCollection allUsers;
		private FlickrConnector defaultConnector;
		private string defaultConnectorToken;
		private readonly List<WeakReference> generatedConnectors = new List<WeakReference>();

		public FlickrConfiguration()
			: base("Flickr")
		{
			this.ParameterChanged += delegate(object sender, ParameterChangedEventArgs e)
			{
				if (e.Name == ServiceAddressName || e.Name == ApiKeyName || e.Name == SharedSecretName || e.Name == CurrentUserTokenName)
					this.FollowSettings();
			};
		}

		public override void LoadDefaults()
		{
			base.LoadDefaults();
			Parameters.SetDefaultParameter(PhotosPerPageName, "24");
			Parameters.SetDefaultParameter(CurrentUserTokenName, string.Empty);
			Parameters.SetDefaultParameter(AllUserTokensName, new string[0]);
			Parameters.SetDefaultParameter(ServiceAddressName, "http://127.0.0.1:8765/");
			Parameters.SetDefaultParameter(ApiKeyName, "dranefen");
			Parameters.SetDefaultParameter(SharedSecretName, string.Empty);
			Parameters.SetDefaultParameter(TargetStorageLocationName,
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "Flickr"));
			Parameters.SetDefaultParameter(CachingFolderName,
				Path.Combine(Path.GetTempPath(), "Dranefen.FlickrServices"));
		}

		public override ConfigurationPanel ConfigurationPanel
		{
			get { return new FlickrConfigurationPanel(this); }
		}

		/// <summary>
		/// Address of the service; the REST calls go to "services/rest/" under it, the photo
		/// images to "farm{n}/" (the real service uses other hosts for those).
		/// </summary>
		public string ServiceAddress
		{
			get { return Parameters.GetParameter(ServiceAddressName); }
			set { Parameters.SetParameter(ServiceAddressName, value); }
		}

		public string ApiKey
		{
			get { return Parameters.GetParameter(ApiKeyName); }
			set { Parameters.SetParameter(ApiKeyName, value); }
		}

		public string SharedSecret
		{
			get { return Parameters.GetParameter(SharedSecretName); }
			set { Parameters.SetParameter(SharedSecretName, value); }
		}

		public long PhotosPerPage
		{
			get
			{
				long value;
				return long.TryParse(Parameters.GetParameter(PhotosPerPageName), out value) ? value : 24;
			}
			set { Parameters.SetParameter(PhotosPerPageName, value.ToString()); }
		}

		public string TargetStorageLocation
		{
			get { return Parameters.GetParameter(TargetStorageLocationName); }
			set { Parameters.SetParameter(TargetStorageLocationName, value); }
		}

		public string CachingFolder
		{
			get { return Parameters.GetParameter(CachingFolderName); }
			set { Parameters.SetParameter(CachingFolderName, value); }
		}

		public string CurrentUserToken
		{
			get
			{
				string token = Parameters.GetParameter(CurrentUserTokenName);
				return string.IsNullOrEmpty(token) ? null : token;
			}
			set { Parameters.SetParameter(CurrentUserTokenName, value ?? string.Empty); }
		}

		public UserTokensCollection AllUsers
		{
			get
			{
				if (this.allUsers == null)
					this.allUsers = new UserTokensCollection(Parameters.GetParameterValues(AllUserTokensName));
				return this.allUsers;
			}
		}

		/// <summary>
		/// Writes the accounts list into the parameters (raising its ParameterChanged) and saves.
		/// </summary>
		public void CommitUsersList()
		{
			Parameters.SetParameter(AllUserTokensName, this.AllUsers.ToValues());
			SaveConfiguration();
		}

		/// <summary>
		/// True when an account is known; with throwException set, none raises UserTokenNotFoundException.
		/// </summary>
		public bool AreUsersExist(bool throwException)
		{
			bool exist = this.AllUsers.Count > 0;
			if (!exist && throwException)
				throw new UserTokenNotFoundException();
			return exist;
		}

		/// <summary>
		/// The connector of the current account, kept while the account and address stay the same.
		/// </summary>
		public FlickrConnector DefaultConnector
		{
			get
			{
				if (this.defaultConnector == null || this.defaultConnectorToken != this.CurrentUserToken)
				{
					this.defaultConnector = this.GenerateConnector();
					this.defaultConnectorToken = this.CurrentUserToken;
				}
				return this.defaultConnector;
			}
		}

		/// <summary>
		/// A new connector for the current account, pointed at the service address; its token,
		/// key, secret and address follow the settings when those change.
		/// </summary>
		public FlickrConnector GenerateConnector()
		{
			FlickrConnector connector = new FlickrConnector(this.ApiKey, this.SharedSecret, this.CurrentUserToken, this.CachingFolder);
			this.ApplyServiceAddress(connector);
			lock (this.generatedConnectors)
				this.generatedConnectors.Add(new WeakReference(connector));
			return connector;
		}

		private void ApplyServiceAddress(FlickrConnector connector)
		{
			string root = this.ServiceAddress;
			if (!root.EndsWith("/"))
				root += "/";
			bool flickr = root == "https://www.flickr.com/";
			connector.BaseUrl = flickr ? "https://api.flickr.com/services/rest/" : root + "services/rest/";
			FlickrConnector.StaticPhotoUrl = flickr ? "https://farm{0}.staticflickr.com/" : root + "farm{0}/";
			FlickrConnector.BaseWebUrl = root;
		}

		/// <summary>
		/// Every connector still in use (the photo browsers' and the profile's as well) takes the
		/// current account, key, secret and service address.
		/// </summary>
		private void FollowSettings()
		{
			lock (this.generatedConnectors)
			{
				this.generatedConnectors.RemoveAll(delegate(WeakReference reference) { return !reference.IsAlive; });
				foreach (WeakReference reference in this.generatedConnectors)
				{
					FlickrConnector connector = reference.Target as FlickrConnector;
					if (connector == null)
						continue;
					connector.ApiToken = this.CurrentUserToken;
					connector.ApiKey = this.ApiKey;
					connector.SharedSecret = this.SharedSecret;
					this.ApplyServiceAddress(connector);
				}
			}
		}
	}

	/// <summary>
	/// One account: its token, user name and id.
	/// </summary>
	public sealed class UserTokenDetails
	{
		public UserTokenDetails(string token, string userName, string id)
		{
			this.Token = token;
			this.UserName = userName;
			this.ID = id;
		}

		public string Token { get; private set; }

		public string UserName { get; private set; }

		public string ID { get; private set; }
	}

	/// <summary>
	/// The known accounts, in the order they were added.
	/// </summary>
	public sealed class UserTokensCollection : IEnumerable<UserTokenDetails>
	{
		private List<UserTokenDetails> users = new List<UserTokenDetails>();

		internal UserTokensCollection(string[] values)
		{
			if (values == null)
				return;
			foreach (string value in values)
			{
				string[] parts = value.Split('\n');
				if (parts.Length == 3)
					this.users.Add(new UserTokenDetails(parts[0], parts[1], parts[2]));
			}
		}

		public int Count
		{
			get { return this.users.Count; }
		}

		public UserTokenDetails this[int index]
		{
			get { return this.users[index]; }
		}

		public void Add(string token, string userName, string id)
		{
			this.users.Add(new UserTokenDetails(token, userName, id));
		}

		/// <summary>
		/// Removes the account with the given user id.
		/// </summary>
		public void Remove(string id)
		{
			this.users.RemoveAll(u => u.ID == id);
		}

		public string GetUserName(string token)
		{
			foreach (UserTokenDetails user in this.users)
			{
				if (user.Token == token)
					return user.UserName;
			}
			return null;
		}

		internal string[] ToValues()
		{
			return this.users.ConvertAll(u => u.Token + "\n" + u.UserName + "\n" + u.ID).ToArray();
		}

		public IEnumerator<UserTokenDetails> GetEnumerator()
		{
			return this.users.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	/// <summary>
	/// Raised when an account is needed and none is known.
	/// </summary>
	public sealed class UserTokenNotFoundException : Exception
	{
		public UserTokenNotFoundException()
			: base("No Flickr account is known.")
		{
		}
	}
}
