using NAudio.Wave;
using Prism.Services.Dialogs;
using Prism.Mvvm;
using Prism.Ioc;
using QuadeRex.Device.Manager;
using QuadeRex.Events;
using QuadeRex.Common;
using QuadeRex.Core;
using QuadeRex.Device;
using QuadeRex.Common.Models;
using QuadeRex.Core.Left;
using QuadeRex.Core.Right;
using Color = DryIoc.Color;
using QuadeRex.Utils;
using QuadeRex.Device.Cmds;

namespace QuadeRex.ViewModels
{
    public class HeadsetUpdateViewModel
    {
        public HeadsetUpdateViewModel()
        {
           
        }
    }
}
