/*
 * Exposes a GET endpoint at api/home/echo that returns its name argument as a JSON key/value pair,
 * with cross-origin calls allowed from any origin, header and method.
 */
using Newtonsoft.Json;
using System.Web.Http;
using System.Web.Http.Cors;

namespace WelveRa.Controller
{
    [RoutePrefix("api/home")]
    [EnableCors("*", "*", "*")]
    public class HomeController : ApiController
    {
        [Route("echo")]
        [HttpGet]
        public IHttpActionResult Echo(string name)
        {
            // For name=abc the pair has key "abc" and value "Echo from API Server, hello abc".
            var map = new KeyValuePayload<string, string>(name, "Echo from API Server, hello " + name);
            return Json(map);
        }
    }
}
