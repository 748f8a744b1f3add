/*
 * Base class for page view models; it keeps the injected Prism container so that subclasses can
 * resolve services from it.
 */
using Prism.Ioc;
using Prism.Mvvm;

namespace QuadeRex.ViewModels
{
    /// <summary>
    /// 页面视图模型基类
    /// </summary>
    public class NavigationViewModel : BindableBase
    {
        protected readonly IContainerProvider containerProvider;

        public NavigationViewModel(IContainerProvider containerProvider)
        {
            this.containerProvider = containerProvider;
        }
    }
}
