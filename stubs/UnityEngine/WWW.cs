// Stand-in for the Unity engine's WWW and WWWForm (not Unity itself): the form is posted for real
// with HttpClient. See README.md.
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

    public class WWW : System.IDisposable
    {
        public WWW(string url, WWWForm form)
        {
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage reply = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = reply.Content.ReadAsStringAsync().Result;
            }
        }

        public string text { get; private set; }

        // The reply is read in full when the request is made, so nothing is held afterwards.
        public void Dispose()
        {
        }
    }
}
