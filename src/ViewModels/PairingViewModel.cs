/*
 * View model with no behaviour of its own: the constructor hands the container provider to
 * NavigationViewModel and ignores the dialog service, and Configure does nothing.
 */
using NAudio.Wave;
using Prism.Services.Dialogs;
using Prism.Mvvm;
using Prism.Ioc;
using Prism.Regions;
using QuadeRex.Common;
using QuadeRex.Device.Manager;
using QuadeRex.Common.Models;
using QuadeRex.Device.Cmds;
using QuadeRex.Utils;

namespace QuadeRex.ViewModels
{
    public class PairingViewModel : NavigationViewModel
    {
        public void Configure()
        {
            
        }

       
        public PairingViewModel(IContainerProvider provider, IDialogHostService dialog) : base(provider)
        {
     
        }


    }
}
