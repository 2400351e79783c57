// Part of the engine stand-in: WWW and WWWForm, real HTTP through one shared HttpClient, finished when the constructor returns.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; private set; } = "";

        /// <summary>
        /// Null on success; the failure's message, or the status for a non-2xx answer.
        /// </summary>
        public string error { get; private set; }

        public bool isDone { get; private set; }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        /// <summary>
        /// POSTs the form, form-urlencoded.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) };
            try
            {
                using (HttpResponseMessage response = client.Send(request))
                {
                    text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }
    }
}
