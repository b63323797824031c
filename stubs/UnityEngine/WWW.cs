// Stand-in for the game engine's WWW and WWWForm: the form goes out as a real HTTP POST through
// System.Net.Http, which honours HttpClient.DefaultProxy, so a run can point it at this machine.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW {
		readonly Task<string> request;

		public WWW(string url, WWWForm form) {
			request = Send(url, form);
		}

		static async Task<string> Send(string url, WWWForm form) {
			using (var client = new HttpClient()) {
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		/// <summary>Null on success, the failure's message otherwise.</summary>
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
	}
}
