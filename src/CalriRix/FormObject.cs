/*
 * Sends the name/value pairs in Param to URL as an HTTP GET or POST form and returns the response
 * body as text. Callers set URL and fill Param, through the indexer or CopyParamsFrom, and then
 * call Submit. The same CookieContainer is attached to every request, so cookies from one response
 * go with later submits from the same instance. Text is encoded and decoded with Encoding.Default.
 */
using System;
using System.Net;
using System.Collections.Specialized;
using System.Text;
using System.IO;


namespace CalriRix
{
	public class FormObject
	{
		protected string _url;
		public NameValueCollection Param;
		protected HttpWebRequest req;
		protected CookieContainer cookies;

		public FormObject()
		{
			Param = new NameValueCollection();
			cookies = new CookieContainer();
		}

		public string URL
		{
			get
			{
				return _url;
			}
			set
			{
				_url = value;
			}
		}

		public CookieContainer Cookies
		{
			get
			{
				return cookies;
			}
		}

		/// <summary>
		/// Setting a key replaces all of its values, and reading an absent key returns null.
		/// </summary>
		public string this[string index]
		{
			get
			{
				return Param[index];
			}
			set
			{
				Param[index] = value;
			}
		}

		public void Clear()
		{
			Param.Clear();
		}

		public void CopyParamsFrom(NameValueCollection s)
		{

			// Existing parameters are dropped first; a key with several values in s is copied as
			// one comma-joined value.
			Clear();
			foreach (string key in s.Keys)
			{
				Param.Add(key, s[key]);
			}
		}

		public string Submit(string method)
		{
            HttpWebResponse resp = null;

            if (URL == null)
            {
                throw new ArgumentNullException("URL", "URL não informada");
            }

            // The method is case-insensitive, so "post" is accepted as POST.
            method = method.ToUpper();
            if (method != "GET" && method != "POST")
            {
                throw new Exception("Método deve ser GET ou POST");
            }

            StringBuilder sb = new StringBuilder();
            string strvalue;
            // Builds "k=v&..." with only the values URL-encoded and the keys as given; for a=1 and
            // b="x y" the result is a=1&b=x+y.
            foreach (string k in Param.Keys)
            {
                strvalue = System.Web.HttpUtility.UrlEncode(Param[k], Encoding.Default);

                sb.Append(k);
                sb.Append("=");
                sb.Append(method == "GET" ? strvalue : Encoding.Default.GetString(Encoding.Default.GetBytes(strvalue)).Replace(" ", "+"));
                sb.Append("&");

            }
            if (sb.Length > 0)
                sb.Length--; //retira o último &

            try
            {
                if (method == "GET")
                {
                    string parms;
                    // Without parameters the URL is used unchanged, with no trailing "?".
                    if (sb.Length > 0)
                    {
                        parms = string.Format("{0}?{1}", URL, sb.ToString());
                    }
                    else
                    {
                        parms = URL;
                    }

                    req = (HttpWebRequest)WebRequest.Create(parms);

                    req.CookieContainer = cookies;

                }
                else
                {
                    req = (HttpWebRequest)WebRequest.Create(URL);
                    req.CookieContainer = cookies;

                }

                req.Method = method;
                req.ContentType = "application/x-www-form-urlencoded";
                req.Timeout = 30000; // 30 seconds

                // For POST the encoded pairs become the body, and ContentLength is set from its
                // byte count before the stream is written.
                if (method == "POST")
                {
                    byte[] PostData = System.Text.Encoding.Default.GetBytes(sb.ToString());
                    req.ContentLength = PostData.Length;
                    using (Stream reqStream = req.GetRequestStream())
                    {
                        reqStream.Write(PostData, 0, PostData.Length);
                    }
                }
            
                resp = (HttpWebResponse)req.GetResponse();
                Stream receiveStream = resp.GetResponseStream();

                StreamReader sr = new StreamReader(receiveStream, Encoding.Default);
                Char[] read = new Char[1024];
                int count = sr.Read(read, 0, 1024);

                //limpa o string builder!
                sb.Length = 0;

                // The builder is reused for the response, which is read 1024 chars at a time until
                // Read returns 0.
                while (count > 0)
                {

                    sb.Append(read, 0, count);

                    count = sr.Read(read, 0, 1024);

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The response is closed even when reading throws, and the exception goes on to
                // the caller.
                if (resp != null) { resp.Close(); }
            }

            return sb.ToString();

        }

	}
}
