// Stand-in for NetRpc's client proxy: sends each call of a contract interface as JSON over HTTP.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading.Tasks;
using NetRpc.Contract;

namespace NetRpc
{
    /// <summary>
    /// Implements <typeparamref name="TService"/> (whose methods all return Task or Task&lt;T&gt;)
    /// by posting each call to "{address}{method name}". A fault the service raised is thrown as
    /// FaultException&lt;fault type&gt;.
    /// </summary>
    public class ClientProxy<TService> : RealProxy where TService : class
    {
        private static readonly HttpClient Http = new HttpClient();
        private static readonly MethodInfo CallMethod = typeof(ClientProxy<TService>).GetMethod(nameof(CallAsync), BindingFlags.NonPublic | BindingFlags.Instance);
        private readonly Func<string> _address;

        /// <param name="address">Read at each call, so a changed setting takes effect at once.</param>
        public ClientProxy(Func<string> address) : base(typeof(TService))
        {
            _address = address;
            Proxy = (TService)GetTransparentProxy();
        }

        public TService Proxy { get; }

        /// <summary>
        /// Sent with every call (for example the session of the signed-in user).
        /// </summary>
        public IDictionary<string, string> Headers { get; } = new ConcurrentDictionary<string, string>();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var returnType = ((MethodInfo)call.MethodBase).ReturnType;
            var resultType = returnType.IsGenericType ? returnType.GetGenericArguments()[0] : typeof(object);
            var task = CallMethod.MakeGenericMethod(resultType).Invoke(this, new object[] { call.MethodName, call.InArgs });
            return new ReturnMessage(task, null, 0, call.LogicalCallContext, call);
        }

        private async Task<T> CallAsync<T>(string method, object[] args)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(_address()), method))
            {
                Content = new StringContent(ServiceContract.ToJson(args), Encoding.UTF8, "application/json")
            };
            foreach (var header in Headers)
            {
                request.Headers.Add(header.Key, header.Value);
            }
            using (var response = await Http.SendAsync(request).ConfigureAwait(false))
            {
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    throw ServiceContract.FaultFromJson(json);
                }
                return Newtonsoft.Json.Linq.JToken.Parse(json).ToObject<T>(ServiceContract.Serializer);
            }
        }
    }
}
