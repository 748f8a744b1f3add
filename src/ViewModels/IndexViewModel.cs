/*
 * View model with no behaviour of its own; the constructor only hands the container provider to
 * NavigationViewModel and ignores the dialog service.
 */
using NAudio.Wave;
using Prism.Services.Dialogs;
using Prism.Mvvm;
using Prism.Ioc;
using QuadeRex.Device.Manager;
using QuadeRex.Common;
using System.Windows.Controls;
using QuadeRex.Views;

namespace QuadeRex.ViewModels
{
    public class IndexViewModel : NavigationViewModel
    {
       
        public IndexViewModel(IContainerProvider provider, IDialogHostService dialog) : base(provider)
        {
        }

 
    }
}
