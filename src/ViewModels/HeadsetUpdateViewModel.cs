/*
 * Plain class that holds no state; its only member is an empty constructor, and it does not derive
 * from a bindable base.
 */
using NAudio.Wave;
using Prism.Services.Dialogs;
using Prism.Mvvm;
using Prism.Ioc;
using QuadeRex.Device.Manager;
using QuadeRex.Common;
using QuadeRex.Core;
using QuadeRex.Device;
using QuadeRex.Common.Models;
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
