/*
 * Bindable view model without properties, whose constructor does nothing.
 */
using System.Management;
using Prism.Mvvm;

namespace QuadeRex.ViewModels
{
    public class HeadsetSoundViewModel : BindableBase
    {
 

        public HeadsetSoundViewModel()
        {
           
        }
    }
}
