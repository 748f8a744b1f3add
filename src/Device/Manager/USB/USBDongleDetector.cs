/*
 * Starts two WMI watchers on Win32_DeviceChangeEvent as soon as it is constructed: one for
 * EventType 2 (arrival) and one for EventType 3 (removal). Each event calls the matching
 * parameterless delegate if one is set. The queries match any device change, not one particular
 * device, and nothing about the event is passed on. Stop halts both watchers.
 */
using System.Management;

namespace QuadeRex.Device.Manager.USB
{
    public class USBDongleDetector
    {
        /// <summary>
        /// Holds only the two parameterless delegate types used for the callbacks.
        /// </summary>
        public class Callback
        {
            public delegate void Insert();
            public delegate void Remove();
        }

        #region Field
        private ManagementEventWatcher insertedWatcher;
        private ManagementEventWatcher removedWatcher;
        #region Callback

        private Callback.Insert callbackInsert;
        private Callback.Remove callbackRemove;
        #endregion
        #endregion

        #region Property
        /// <summary>
        /// Can be set or replaced at any time, even after the watchers have started; while it is
        /// null, arrival events are ignored.
        /// </summary>
        public Callback.Insert CallbackInsert
        {
            get { return callbackInsert; }
            set { callbackInsert = value; }
        }
        public Callback.Remove CallbackRemove
        {
            get { return callbackRemove; }
            set { callbackRemove = value; }
        }
        #endregion

        #region Cotr
        public USBDongleDetector()
        {
            // Initialize inserted watcher.
            insertedWatcher = new ManagementEventWatcher(
                new WqlEventQuery(
                    "SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2"));
            insertedWatcher.EventArrived += new EventArrivedEventHandler(InsertedWatcherHandle);
            insertedWatcher.Start();

            // Initalize removed watcher.
            removedWatcher = new ManagementEventWatcher(
                new WqlEventQuery(
                    "SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3"));
            removedWatcher.EventArrived += new EventArrivedEventHandler(RemovedWatcherHandle);
            removedWatcher.Start();
        }
        #endregion

        #region Method
        public void Stop()
        {
            // Stops both watchers but does not dispose them, and this class has no method that
            // starts them again.
            insertedWatcher.Stop();
            removedWatcher.Stop();
        }

        private void InsertedWatcherHandle(object sender, EventArrivedEventArgs e)
        {
            // The field is read each time an event arrives, so the delegate current at that moment
            // is the one invoked.
            if (callbackInsert != null)
            {
                callbackInsert();
            }
        }

        private void RemovedWatcherHandle(object sender, EventArrivedEventArgs e)
        {
            if (callbackRemove != null)
            {
                callbackRemove();
            }
        }
        #endregion
    }
}
