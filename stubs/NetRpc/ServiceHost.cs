// Stand-in for NetRpc's service host: serves a contract interface's implementation over HTTP.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NetRpc.Contract;
using Newtonsoft.Json.Linq;

namespace NetRpc
{
    /// <summary>
    /// Listens on an address (such as "http://127.0.0.1:8735/") and runs each posted call on the
    /// service, one call at a time. An exception the service throws goes back as a fault. A GET
    /// is answered with the HTML page that pages gives for its address (none: 404).
    /// </summary>
    public sealed class ServiceHost<TService> : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly TService _service;
        private readonly Func<Uri, string> _pages;

        public ServiceHost(TService service, string address, Func<Uri, string> pages)
        {
            _service = service;
            _pages = pages;
            _listener.Prefixes.Add(address);
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task ListenAsync()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                await HandleAsync(context);
            }
        }

        private async Task HandleAsync(HttpListenerContext context)
        {
            var status = 200;
            var type = "application/json";
            string reply;
            try
            {
                if (context.Request.HttpMethod == "GET")
                {
                    type = "text/html; charset=utf-8";
                    reply = _pages(context.Request.Url);
                    status = reply == null ? 404 : 200;
                    reply = reply ?? "Not found";
                }
                else
                {
                    var method = typeof(TService).GetMethod(context.Request.Url.Segments.Last());
                    var args = JArray.Parse(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
                    var values = method.GetParameters().Select((p, i) => args[i].ToObject(p.ParameterType, ServiceContract.Serializer)).ToArray();
                    RpcContext.Headers = context.Request.Headers;
                    var task = (Task)method.Invoke(_service, values);
                    await task;
                    reply = ServiceContract.ToJson(method.ReturnType.IsGenericType ? method.ReturnType.GetProperty("Result").GetValue(task) : null);
                }
            }
            catch (Exception e)
            {
                status = 500;
                reply = ServiceContract.FaultToJson(e is TargetInvocationException ? e.InnerException : e);
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = bytes.Length;
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    /// <summary>
    /// What the service can read about the call it is running.
    /// </summary>
    public static class RpcContext
    {
        private static readonly AsyncLocal<NameValueCollection> CurrentHeaders = new AsyncLocal<NameValueCollection>();

        public static NameValueCollection Headers
        {
            get => CurrentHeaders.Value ?? new NameValueCollection();
            internal set => CurrentHeaders.Value = value;
        }
    }
}
