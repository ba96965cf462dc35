/*
 * Sends one signed multipart POST carrying a photo file to the connector's upload or replace
 * address and returns the photo id from the reply. UploadPicture and ReplacePicture each fill a
 * fresh, ordinally sorted field set and hand it to Send. Send adds the key, token and signature,
 * streams the file while raising progress events, and parses the reply. Abort may run on another
 * thread: it sets a shared flag and aborts the request that Send stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Uploads a new photo or replaces the image of one (a signed multipart POST to the upload or
	/// replace address), reporting start, progress and end.
	/// </summary>
	public sealed class FlickrPhotoUploader
	{
		private FlickrConnector connector;
		/// <summary>
		/// Set by Abort and checked after each chunk in Send; volatile so the loop sees a change
		/// made on another thread.
		/// </summary>
		private volatile bool aborted;
		private HttpWebRequest request;

		public FlickrPhotoUploader(FlickrConnector connector)
		{
			this.connector = connector;
		}

		public event EventHandler<FlickrPhotoEventArgs> UploadStarted;
		public event EventHandler<TransferProgressEventArgs> TransferProgress;
		public event EventHandler<PhotoUploadFinishedEventArgs> PhotoUploadFinished;

		/// <summary>
		/// Uploads a new photo; uploadId names it in the events until the service gives it its
		/// id, which is returned.
		/// </summary>
		public string UploadPicture(string uploadId, string fileName, string title, string description)
		{
			// Ordinal sorting keeps the fields in the order the signature is built from; an empty
			// title or description is neither sent nor signed.
			SortedDictionary<string, string> fields = new SortedDictionary<string, string>(StringComparer.Ordinal);
			if (!string.IsNullOrEmpty(title)) fields.Add("title", title);
			if (!string.IsNullOrEmpty(description)) fields.Add("description", description);
			return Send(connector.UploadUrl, uploadId, fileName, fields);
		}

		/// <summary>
		/// Replaces the image of a photo; returns the photo's id.
		/// </summary>
		public string ReplacePicture(string fileName, string photoId)
		{
			SortedDictionary<string, string> fields = new SortedDictionary<string, string>(StringComparer.Ordinal);
			fields.Add("photo_id", photoId);
			return Send(connector.ReplaceUrl, photoId, fileName, fields);
		}

		/// <summary>
		/// Stops a running upload.
		/// </summary>
		public void Abort()
		{
			aborted = true;
			HttpWebRequest running = request;
			if (running != null)
				running.Abort();
		}

		private string Send(string url, string uploadId, string fileName, SortedDictionary<string, string> fields)
		{
			// Clearing the flag lets an uploader that was aborted before send again.
			aborted = false;
			fields.Add("api_key", connector.ApiKey);
			if (!string.IsNullOrEmpty(connector.ApiToken))
				fields.Add("auth_token", connector.ApiToken);
			if (!string.IsNullOrEmpty(connector.SharedSecret))
			{
				// The signature is the MD5 of the shared secret followed by each key and value in
				// key order: secret S, api_key K and title T hash "Sapi_keyKtitleT". api_sig is
				// added after hashing, so it is not part of what is signed.
				StringBuilder signed = new StringBuilder(connector.SharedSecret);
				foreach (KeyValuePair<string, string> field in fields)
					signed.Append(field.Key).Append(field.Value);
				fields.Add("api_sig", RequestHelpers.Md5Hash(signed.ToString()));
			}

			// Each field becomes one form-data part, then the photo part's header; the file bytes
			// go between this head and the tail.
			string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
			StringBuilder head = new StringBuilder();
			foreach (KeyValuePair<string, string> field in fields)
			{
				head.Append("--").Append(boundary).Append("\r\n");
				head.Append("Content-Disposition: form-data; name=\"").Append(field.Key).Append("\"\r\n\r\n");
				head.Append(field.Value).Append("\r\n");
			}
			head.Append("--").Append(boundary).Append("\r\n");
			head.Append("Content-Disposition: form-data; name=\"photo\"; filename=\"").Append(Path.GetFileName(fileName)).Append("\"\r\n");
			head.Append("Content-Type: application/octet-stream\r\n\r\n");
			byte[] headBytes = Encoding.UTF8.GetBytes(head.ToString());
			byte[] tailBytes = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

			if (UploadStarted != null)
				UploadStarted(this, new FlickrPhotoEventArgs(uploadId));

			string reply;
			try
			{
				using (FileStream file = File.OpenRead(fileName))
				{
					request = (HttpWebRequest)WebRequest.Create(url);
					request.Method = "POST";
					request.ContentType = "multipart/form-data; boundary=" + boundary;
					request.UserAgent = connector.UserAgent;
					if (connector.Proxy != null)
						request.Proxy = connector.Proxy;
					request.Timeout = connector.HttpTimeout;
					request.KeepAlive = false;
					// With buffering off, the length must be known up front: a 300-byte head, a
					// 10000-byte file and a 20-byte tail give 10320.
					request.AllowWriteStreamBuffering = false;
					long total = headBytes.Length + file.Length + tailBytes.Length;
					request.ContentLength = total;

					using (Stream body = request.GetRequestStream())
					{
						body.Write(headBytes, 0, headBytes.Length);
						long sent = headBytes.Length;
						byte[] buffer = new byte[8192];
						int read;
						// Progress includes the head: with 8192-byte chunks the example reports
						// 8492, then 10300 of 10320.
						while (!aborted && (read = file.Read(buffer, 0, buffer.Length)) > 0)
						{
							body.Write(buffer, 0, read);
							sent += read;
							if (TransferProgress != null)
								TransferProgress(this, new TransferProgressEventArgs(uploadId, sent, total));
						}
						// An abort mid-file returns null without the tail, a reply or a finished
						// event.
						if (aborted)
							return null;
						body.Write(tailBytes, 0, tailBytes.Length);
					}

					using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
					using (StreamReader reader = new StreamReader(response.GetResponseStream()))
						reply = reader.ReadToEnd();
				}
			}
			catch (WebException ex)
			{
				// An aborted request surfacing here also gives null; an HTTP error reply becomes a
				// FlickrException with its status code.
				if (aborted)
					return null;
				HttpWebResponse httpResponse = ex.Response as HttpWebResponse;
				if (httpResponse != null)
					throw new FlickrException((int)httpResponse.StatusCode, httpResponse.StatusDescription);
				throw;
			}

			// A non-OK reply throws with the service's own error code and message.
			SuccessfullUploadResponse res = (SuccessfullUploadResponse)FlickrConnector.Deserialize(reply, typeof(SuccessfullUploadResponse));
			if (res.Status != ResponseStatus.OK)
				throw new FlickrException(res.Error);

			string photoId = res.UploadResult.PhotoID;
			if (PhotoUploadFinished != null)
				PhotoUploadFinished(this, new PhotoUploadFinishedEventArgs(photoId));
			return photoId;
		}
	}
}
