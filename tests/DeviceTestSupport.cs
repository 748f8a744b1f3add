using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using HidSharp;
using QuadeRex.Core;
using QuadeRex.Device.Manager;
using QuadeRex.Stubs;
using Xunit;

namespace QuadeRex.Tests
{
    // DeviceManager, ConfigManager, LogUtil and the app data folder are shared by the whole process.
    [CollectionDefinition("Shared", DisableParallelization = true)]
    public class SharedCollection
    {
    }

    public static class TestAppData
    {
        /// <summary>Points the app data folder at a temporary one (on Linux: XDG_CONFIG_HOME, which must exist).</summary>
        public static void Use()
        {
            string appData = Path.Combine(Path.GetTempPath(), "quaderex-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        }
    }

    /// <summary>
    /// Puts a fresh dongle stand-in under DeviceImpl and opens it through the program's DeviceManager.
    /// </summary>
    public abstract class DeviceTestBase : IDisposable
    {
        protected static readonly ConcurrentQueue<DeviceDataTypeEnum> DataUpdates = new ConcurrentQueue<DeviceDataTypeEnum>();
        protected static readonly ConcurrentQueue<DeviceConnectStatusEnum> StatusChanges = new ConcurrentQueue<DeviceConnectStatusEnum>();

        protected readonly DongleStandIn dongle = new DongleStandIn();
        protected readonly DeviceManager manager = DeviceManager.Instance;

        static DeviceTestBase()
        {
            DeviceManager.Instance.AddDeviceDataUpdatedCallback(DataUpdates.Enqueue);
            DeviceManager.Instance.AddDeviceConnectStatusChangedCallback(StatusChanges.Enqueue);
        }

        protected DeviceTestBase()
        {
            DeviceImpl.Devices = dongle.Devices;
            manager.Init();
            manager.OpenHID();
            // Opening asks for the device info; the battery is its last reply.
            WaitFor(() => manager.DeviceDataModel().HeadsetDataModel.BatteryInfoData != null);
            DataUpdates.Clear();
            StatusChanges.Clear();
            dongle.Requests.Clear();
        }

        public void Dispose()
        {
            manager.CloseHID();
            DeviceImpl.Devices = DeviceList.Local;
        }

        protected static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(5);
            }
        }
    }
}
