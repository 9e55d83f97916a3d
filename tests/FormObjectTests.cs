/*
 * Runs FormObject against a loopback HttpListener that echoes each request, so the tests can read
 * back the method, path with query, body and cookie that FormObject sent. The constructor starts
 * the listener and a background loop on a free port. Dispose closes the listener, which makes the
 * pending GetContext throw and ends the loop.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace CalriRix.Tests
{
    public class FormObjectTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;

        // Answers every request with "method|raw url|body|cookie header" and sets a cookie.
        public FormObjectTests()
        {
            // Binding to port 0 lets the system pick a free port, which is released again before
            // HttpListener claims it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = string.Format("http://127.0.0.1:{0}/form/", port);
            // HttpListener requires prefixes that end with a slash.
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; }
                    string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    ctx.Response.AppendHeader("Set-Cookie", "session=abc; path=/");
                    // Disposing the writer closes the response stream, which completes the reply.
                    using (StreamWriter w = new StreamWriter(ctx.Response.OutputStream))
                    {
                        w.Write("{0}|{1}|{2}|{3}", ctx.Request.HttpMethod, ctx.Request.RawUrl, body, ctx.Request.Headers["Cookie"]);
                    }
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }

        [Fact]
        public void SubmitsByGetThenPostKeepingTheCookie()
        {
            FormObject form = new FormObject();
            form.URL = url;
            form["stale"] = "1";
            form.CopyParamsFrom(new NameValueCollection { { "name", "a b&c" }, { "n", "2" } });

            // Lower-case "get" is accepted. The query is form-encoded, so the space becomes "+"
            // and "&" becomes "%26". "stale" is absent, so CopyParamsFrom replaced the earlier
            // entry. The first request carries no cookie yet.
            Assert.Equal("GET|/form/?name=a+b%26c&n=2||", form.Submit("get"));
            // POST moves the parameters into the body and sends back the cookie that the GET
            // response set.
            Assert.Equal("POST|/form/|name=a+b%26c&n=2|session=abc", form.Submit("POST"));

            form.Clear();
            // Clear empties the parameters but keeps the cookie.
            Assert.Equal("GET|/form/||session=abc", form.Submit("GET"));
        }

        [Fact]
        public void MissingUrlOrOtherMethodThrows()
        {
            FormObject form = new FormObject();
            Assert.Throws<ArgumentNullException>(() => form.Submit("GET"));
            form.URL = url;
            // PUT raises a plain Exception whose message names the two allowed methods.
            Exception ex = Assert.Throws<Exception>(() => form.Submit("PUT"));
            Assert.Contains("GET ou POST", ex.Message);
        }
    }
}
