// Stand-in for NetRpc's ServiceContract: the wire format that the client proxy and the service host share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace NetRpc.Contract
{
    /// <summary>
    /// A call goes as a JSON array of its arguments and its result comes back as JSON. A fault
    /// comes back as the fault object's type name, message and own properties.
    /// </summary>
    public static class ServiceContract
    {
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new FaultResolver() });

        internal static string ToJson(object value)
        {
            var writer = new StringWriter();
            Serializer.Serialize(writer, value);
            return writer.ToString();
        }

        internal static string FaultToJson(Exception e)
        {
            return ToJson(new JObject
            {
                ["Type"] = e.GetType().AssemblyQualifiedName,
                ["Message"] = e.Message,
                ["Detail"] = JObject.FromObject(e, Serializer)
            });
        }

        /// <summary>
        /// Rebuilds the fault the service raised as a FaultException of its type.
        /// </summary>
        internal static Exception FaultFromJson(string json)
        {
            var fault = JObject.Parse(json);
            var type = Type.GetType((string)fault["Type"], true);
            var detail = fault["Detail"].ToObject(type, Serializer);
            return (Exception)Activator.CreateInstance(typeof(FaultException<>).MakeGenericType(type), detail, (string)fault["Message"]);
        }

        /// <summary>
        /// Writes exceptions as plain objects with the properties their own types declare, so a
        /// fault's data (such as a detected language) crosses the wire and Exception's own
        /// members (stack trace, target site) stay behind.
        /// </summary>
        private class FaultResolver : DefaultContractResolver
        {
            public FaultResolver()
            {
                IgnoreSerializableInterface = true;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                return base.CreateProperties(type, memberSerialization).Where(p => p.DeclaringType != typeof(Exception)).ToList();
            }
        }
    }
}
