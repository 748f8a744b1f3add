/*
 * BindableBase view model with no state and an empty constructor.
 */
using QuadeRex.Device.Manager;
using QuadeRex.Utils;
using Prism.Mvvm;

namespace QuadeRex.ViewModels
{
    public class SettingViewModel : BindableBase
    {
       
        public SettingViewModel()
        {
        }

  



    }
}
