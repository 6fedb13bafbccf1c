using System;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// net48 lacks this attribute; the compiler emits a module initializer for a method marked
    /// with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Client.Tests
{
    /// <summary>
    /// Mono has no WPF (PresentationFramework), and a failed load is not tried again. So before
    /// any test runs, a PresentationFramework holding the two names the tested classes refer to
    /// without calling WPF is put in place: IValueConverter, which the converters implement, and
    /// Window, which lambdas sharing a class with the tested helpers name.
    /// </summary>
    internal static class MonoWpf
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            Assembly framework = null;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                e.Name.StartsWith("PresentationFramework,") ? framework ?? (framework = Build()) : null;
        }

        private static Assembly Build()
        {
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule("PresentationFramework");
            var converter = module.DefineType("System.Windows.Data.IValueConverter",
                TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
            foreach (var name in new[] { "Convert", "ConvertBack" })
                converter.DefineMethod(name, MethodAttributes.Public | MethodAttributes.Abstract | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                    typeof(object), new[] { typeof(object), typeof(Type), typeof(object), typeof(CultureInfo) });
            converter.CreateType();
            module.DefineType("System.Windows.Window", TypeAttributes.Public).CreateType();
            return assembly;
        }
    }
}
