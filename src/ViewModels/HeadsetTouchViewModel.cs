/*
 * Supplies two bindable collections of touch entries. TouchDtos is filled at construction with
 * nine fixed entries, while TargetTouchDtos starts empty.
 */
using QuadeRex.Common;
using QuadeRex.Common.Models;
using QuadeRex.ViewModels;
using Microsoft.Win32;
using Prism.Ioc;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace QuadeRex.ViewModels
{
    public class HeadsetTouchViewModel : NavigationViewModel
    {
        private ObservableCollection<TouchDto> touchDtos;
        public ObservableCollection<TouchDto> TouchDtos
        {
            get { return touchDtos; }

            // Replacing the collection raises a change notification for this property. Items added
            // to the collection are reported by ObservableCollection itself.
            set
            {
                touchDtos = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<TouchDto> targetTouchDtos;
        public ObservableCollection<TouchDto> TargetTouchDtos
        {
            get { return targetTouchDtos; }
            set
            {
                targetTouchDtos = value;
                RaisePropertyChanged();
            }
        }

        public HeadsetTouchViewModel(IContainerProvider provider, IDialogHostService dialog) : base(provider)
        {
            // Both collections must exist before CreateTouch runs, because it adds to TouchDtos
            // through the property.
            TouchDtos = new ObservableCollection<TouchDto>();
            TargetTouchDtos = new ObservableCollection<TouchDto>();
            CreateTouch();
        }

        void CreateTouch() {
            // Ids run 1 to 9 in insertion order, and every entry starts with Status 0.
            TouchDtos.Add(new TouchDto { Id = 1, Title = "Begin Update", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 2, Title = "Last Track", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 3, Title = "Next Track", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 4, Title = "Play / Pause", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 5, Title = "Volume Up", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 6, Title = "Volume Down", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 7, Title = "Switch EQ", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 8, Title = "Google / Siri", Status = 0 });
            TouchDtos.Add(new TouchDto { Id = 9, Title = "Hear Yourself", Status = 0 });
        }
    }
}
