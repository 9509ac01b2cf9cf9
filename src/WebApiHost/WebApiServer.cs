/*
 * Hosts an ASP.NET Web API self-host server on localhost at the given port, with CORS, attribute
 * routes and a conventional controller/action/id route. The constructor builds the whole
 * configuration. StartAsync must then be called to begin listening, StopAsync closes the server,
 * and Dispose releases it.
 */
using System;
using System.Threading.Tasks;
using System.Web.Http.SelfHost;
using System.Web.Http.Cors;
using System.Web.Http;
namespace WebApiHost
{
    class WebApiServer : IDisposable
    {
        private int _port;

        public int GetPort()
        {
            return _port;
        }

        public void SetPort(int port)
        {
            _port = port;
        }
        
        readonly HttpSelfHostServer _server;
        public WebApiServer(int port)
        {
            SetPort(port);
            // The address is fixed here, so calling SetPort after construction changes what
            // GetPort returns but not the port the server listens on.
            var config = new HttpSelfHostConfiguration($"http://localhost:{GetPort()}");
            config.EnableCors();
            config.MapHttpAttributeRoutes();
            config.Routes.MapHttpRoute("H718ApiRouter", "{controller}/{action}/{id}");
            _server = new HttpSelfHostServer(config);
        }

        public Task StartAsync()
        {
            return _server.OpenAsync();
        }

        public Task StopAsync()
        {
            return _server.CloseAsync();
        }

        public void Dispose()
        {
            _server?.Dispose();
        }
    }
}
