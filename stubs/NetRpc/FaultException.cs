// Stand-in for NetRpc's FaultException<T>: a fault the service raised, as the caller receives it.
using System;

namespace NetRpc.Contract
{
    /// <summary>
    /// Thrown on the caller's side when the service raised <typeparamref name="T"/>; the fault
    /// object comes back in <see cref="Detail"/>.
    /// </summary>
    public class FaultException<T> : Exception
    {
        public FaultException(T detail, string message) : base(message)
        {
            Detail = detail;
        }

        public T Detail { get; }
    }
}
