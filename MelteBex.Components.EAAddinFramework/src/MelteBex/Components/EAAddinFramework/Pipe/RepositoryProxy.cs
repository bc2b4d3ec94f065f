/*
 * Turns every IExtendedRepository call into a pipe call. Create builds a target-less Castle proxy
 * whose interceptor serializes the arguments to JSON, sends them under EaPipeChannel.Key, blocks
 * for EA's answer and deserializes the result. Getters of Add, Update and Remove return further
 * proxies that share this interceptor.
 */
using System.Linq;
using Castle.DynamicProxy;
using MelteBex.Components.EAAddinFramework.Contracts.Types.Repository;

namespace MelteBex.Components.EAAddinFramework.Pipe
{
    /// <summary>The add-in's <see cref="IExtendedRepository"/>: each call, also those of Add, Update and Remove, goes to EA's process.</summary>
    internal class RepositoryProxy(EaPipeChannel channel) : IInterceptor
    {
        private static readonly ProxyGenerator Generator = new();

        public static IExtendedRepository Create(EaPipeChannel channel) =>
            Generator.CreateInterfaceProxyWithoutTarget<IExtendedRepository>(new RepositoryProxy(channel));

        public void Intercept(IInvocation invocation)
        {
            var method = invocation.Method;
            // Special-name methods returning an interface (the Add, Update and Remove getters) get
            // a proxy instead of a pipe call.
            if (method.IsSpecialName && method.ReturnType.IsInterface)
            {
                // Add, Update, Remove: their calls go the same way.
                invocation.ReturnValue = Generator.CreateInterfaceProxyWithoutTarget(method.ReturnType, this);
                return;
            }

            var parameters = method.GetParameters();
            // Each argument is serialized by its declared parameter type, so a null argument
            // becomes JSON null.
            var args = invocation.Arguments.Select((a, i) => EaPipeChannel.ToJson(a, parameters[i].ParameterType)).ToArray();
            // Blocks until EA answers; an error from EA is thrown here as
            // InvalidOperationException.
            var result = channel.CallAsync(EaPipeChannel.Key(method), args).GetAwaiter().GetResult();
            if (method.ReturnType != typeof(void))
                invocation.ReturnValue = EaPipeChannel.FromJson(result, method.ReturnType);
        }
    }
}
