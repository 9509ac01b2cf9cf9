// Stand-in for System.Web.Http.Cors (Microsoft.AspNet.WebApi.Cors is not served here). Once
// EnableCors was called on the configuration, a response to a request that carries an Origin
// header gets the Access-Control-Allow-* headers that the attribute names. Preflight requests
// are not answered.
using System;
using System.Linq;
using System.Web.Http.Filters;

namespace System.Web.Http.Cors
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class EnableCorsAttribute : ActionFilterAttribute
    {
        internal const string EnabledKey = "System.Web.Http.Cors.Enabled";

        private readonly string _origins, _headers, _methods;

        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            _origins = origins;
            _headers = headers;
            _methods = methods;
        }

        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            var request = actionExecutedContext.Request;
            var response = actionExecutedContext.Response;
            if (response == null || !request.Headers.Contains("Origin")
                || !actionExecutedContext.ActionContext.ControllerContext.Configuration.Properties.ContainsKey(EnabledKey))
                return;
            string origin = request.Headers.GetValues("Origin").First();
            if (_origins != "*" && !_origins.Split(',').Select(o => o.Trim()).Contains(origin))
                return;
            response.Headers.Add("Access-Control-Allow-Origin", _origins == "*" ? "*" : origin);
            response.Headers.Add("Access-Control-Allow-Headers", _headers);
            response.Headers.Add("Access-Control-Allow-Methods", _methods);
        }
    }
}

namespace System.Web.Http
{
    public static class CorsHttpConfigurationExtensions
    {
        public static void EnableCors(this HttpConfiguration httpConfiguration)
        {
            httpConfiguration.Properties[Cors.EnableCorsAttribute.EnabledKey] = true;
        }
    }
}
