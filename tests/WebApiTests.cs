/*
 * Starts the web API server on a free loopback port and checks the echo endpoint over HTTP. The
 * tests cover its JSON reply, the CORS header and a missing name.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using WebApiHost;
using Xunit;

namespace WelveRa.Tests
{
    public class WebApiTests
    {
        [Fact]
        public void Echo_AnswersJsonWithTheName_AndTheCorsHeaderOnlyForAnOrigin()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so the server can
            // take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var server = Program.StartWebApiServer(port))
            using (var client = new HttpClient())
            {
                string url = $"http://localhost:{port}/api/home/echo";
                var request = new HttpRequestMessage(HttpMethod.Get, url + "?name=Ann");
                request.Headers.Add("Origin", "http://page.test");
                var response = client.SendAsync(request).Result;
                var json = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                Assert.Equal("Ann", (string)json["Key"]);
                Assert.Equal("Echo from API Server, hello Ann", (string)json["Value"]);
                // The header is expected only when the request carries Origin, and then it is "*".
                Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());

                var plain = client.GetAsync(url + "?name=Bo").Result;
                Assert.Equal(HttpStatusCode.OK, plain.StatusCode);
                Assert.False(plain.Headers.Contains("Access-Control-Allow-Origin"));
                // Without a name the route does not match and answers 404.
                Assert.Equal(HttpStatusCode.NotFound, client.GetAsync(url).Result.StatusCode);
                // Stopped explicitly before the using block disposes it.
                server.StopAsync().Wait();
            }
        }
    }
}
