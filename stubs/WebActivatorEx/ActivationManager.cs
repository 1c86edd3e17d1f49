// Stand-in for WebActivatorEx (not served here): before the application starts, calls every start method that
// its attributes name in the application's assemblies, and the shutdown methods when the application ends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public abstract class ActivationMethodAttribute : Attribute
    {
        internal readonly MethodInfo Method;

        protected ActivationMethodAttribute(Type type, string methodName)
        {
            Method = type.GetMethod(methodName);
        }
    }

    public class PreApplicationStartMethodAttribute : ActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public class ApplicationShutdownMethodAttribute : ActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            var assemblies = BuildManager.GetReferencedAssemblies().Cast<Assembly>().ToList();
            Invoke<PreApplicationStartMethodAttribute>(assemblies);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Invoke<ApplicationShutdownMethodAttribute>(assemblies);
        }

        private static void Invoke<T>(IEnumerable<Assembly> assemblies) where T : ActivationMethodAttribute
        {
            // These attributes take no Order value, so methods run in the order their assemblies
            // and attributes are found, unlike WebActivatorEx, which sorts them by Order.
            foreach (var attribute in assemblies.SelectMany(a => a.GetCustomAttributes<T>()))
            {
                attribute.Method.Invoke(null, null);
            }
        }
    }
}
