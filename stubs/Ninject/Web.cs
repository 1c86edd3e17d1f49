// Stand-in for Ninject.Web.Common and its MVC integration (not served here): keeps the application's one kernel
// and hands it to MVC. The project uses no request scope, so the modules do nothing.
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(kernel.TryGet, service => new[] { kernel.TryGet(service) }.Where(o => o != null));
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application) { }
        public void Dispose() { }
    }

    public class NinjectHttpModule : OnePerRequestHttpModule { }

    public class HttpApplicationInitializationHttpModule : OnePerRequestHttpModule { }
}
