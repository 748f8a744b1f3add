/*
 * BindableBase view model with no properties and an empty constructor.
 */
using QuadeRex.Device.Cmds;
using QuadeRex.Device.Manager;
using QuadeRex.Utils;
using Prism.Mvvm;

namespace QuadeRex.ViewModels
{
    public class HeadsetVoiceViewModel : BindableBase
    {
    

        public HeadsetVoiceViewModel()
        {
        }
    }
}
