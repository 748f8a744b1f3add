/*
 * Mutable container for the latest headset and dongle state. It holds one data object per command
 * plus an online flag, and every property is a plain get/set over its field. A new instance is
 * offline and has every data object null. BuildDefaultModel gives one with several data objects
 * filled with fixed starting values.
 */
using QuadeRex.Device.Command.Headset.Models;
using QuadeRex.Device.Command.Headset.Models.Data;

namespace QuadeRex.Device.Manager.Models
{
    public class HeadsetDataModel
    {
        #region Field
        #region Command
        /// <summary>
        /// Defaults to false, so a new model reads as offline until IsOnline is set.
        /// </summary>
        private bool isOnline;
        private HeadsetProductInfoData deviceProductData;
        private HeadsetVersionInfoData deviceVersionData;
        private HeadsetProductInfoData dongleProductData;
        private HeadsetVersionInfoData dongleVersionData;
        private HeadsetBatteryInfoData batteryInfoData;
        private HeadsetHearYourselfVolumeData hearYourselfVolumeData;
        private HeadsetMicStatusData micStatusData;
        private HeadsetMicVolumeData micVolumeData;
        private HeadsetPlayVolumeData playVolumeData;
        private HeadsetSafeHearingData safeHearingData;
        private HeadsetSoundEQData soundEQData;
        private HeadsetSoundEQData soundEQCustomData;
        private HeadsetTouchControlData touchControlData;
        private HeadsetVoiceEQData voiceEQData;
        private HeadsetHearYourselfStatusData hearYourselfStatusData;
        #endregion
        #endregion

        #region Property
        #region Command
        /// <summary>
        /// Derived from isOnline rather than stored, so it can never disagree with IsOnline.
        /// </summary>
        public bool IsOffline
        {
            get { return isOnline == false; }
        }

        public bool IsOnline
        {
            get { return isOnline; }
            set { isOnline = value; }
        }

        /// <summary>
        /// Device and dongle product data use the same type but are kept in separate fields, so
        /// setting one never changes the other.
        /// </summary>
        public HeadsetProductInfoData DeviceProductData
        {
            get { return deviceProductData; }
            set { deviceProductData = value; }
        }

        /// <summary>
        /// Device and dongle version data are likewise separate fields of the same type.
        /// </summary>
        public HeadsetVersionInfoData DeviceVersionData
        {
            get { return deviceVersionData; }
            set { deviceVersionData = value; }
        }

        public HeadsetProductInfoData DongleProductData
        {
            get { return dongleProductData; }
            set { dongleProductData = value; }
        }

        public HeadsetVersionInfoData DongleVersionData
        {
            get { return dongleVersionData; }
            set { dongleVersionData = value; }
        }

        public HeadsetBatteryInfoData BatteryInfoData
        {
            get { return batteryInfoData; }
            set { batteryInfoData = value; }
        }

        public HeadsetHearYourselfVolumeData HearYourselfVolumeData
        {
            get { return hearYourselfVolumeData; }
            set { hearYourselfVolumeData = value; }
        }

        public HeadsetMicStatusData MicStatusData
        {
            get { return micStatusData; }
            set { micStatusData = value; }
        }

        public HeadsetMicVolumeData MicVolumeData
        {
            get { return micVolumeData; }
            set { micVolumeData = value; }
        }

        public HeadsetPlayVolumeData PlayVolumeData
        {
            get { return playVolumeData; }
            set { playVolumeData = value; }
        }

        public HeadsetSafeHearingData SafeHearingData
        {
            get { return safeHearingData; }
            set { safeHearingData = value; }
        }

        public HeadsetSoundEQData SoundEQData  
        {
            get { return soundEQData; }
            set { soundEQData = value; }
        }

        /// <summary>
        /// A second HeadsetSoundEQData, separate from SoundEQData; BuildDefaultModel sets neither
        /// of them.
        /// </summary>
        public HeadsetSoundEQData SoundEQCustomData
        {
            get { return soundEQCustomData; }
            set { soundEQCustomData = value; }
        }

        public HeadsetTouchControlData TouchControlData
        {
            get { return touchControlData; }
            set { touchControlData= value; }
        }

        public HeadsetVoiceEQData VoiceEQData
        {
            get { return voiceEQData; }
            set { voiceEQData = value; }
        }

        public HeadsetHearYourselfStatusData HearYourselfStatusData
        {
            get { return hearYourselfStatusData; }
            set { hearYourselfStatusData = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Product, version, sound EQ and hear-yourself status data stay null, and IsOnline stays
        /// false. Callers must handle those nulls even on a default model.
        /// </summary>
        public static HeadsetDataModel BuildDefaultModel()
        {
            HeadsetDataModel newModel = new HeadsetDataModel();

            #region Command
            // Each data object is created before its fields are set, since a new model holds null
            // for all of them.
            newModel.BatteryInfoData = new HeadsetBatteryInfoData();
            newModel.BatteryInfoData.BatteryLevel = 10;

            newModel.HearYourselfVolumeData = new HeadsetHearYourselfVolumeData();
            newModel.HearYourselfVolumeData.Volume = 0;

            newModel.MicStatusData = new HeadsetMicStatusData();
            newModel.MicStatusData.Status = 0;

            newModel.MicVolumeData = new HeadsetMicVolumeData();
            // The mic volume starts at 0xFF while the other volumes start at 0; the values are
            // copied here exactly as written.
            newModel.MicVolumeData.Volume = 0xFF;

            newModel.PlayVolumeData = new HeadsetPlayVolumeData();
            // The maximum and current play volume are set separately: 17 and 0.
            newModel.PlayVolumeData.MaxVolume = 17;
            newModel.PlayVolumeData.CurrentVolume = 0;

            newModel.SafeHearingData = new HeadsetSafeHearingData();
            newModel.SafeHearingData.Level = 9;

            // The three touch actions get distinct values 1, 2 and 3.
            newModel.TouchControlData = new HeadsetTouchControlData();
            newModel.TouchControlData.ClickKey = 1;
            newModel.TouchControlData.DoubleClickKey = 2;
            newModel.TouchControlData.TripleClickKey = 3;

            newModel.VoiceEQData = new HeadsetVoiceEQData();
            newModel.VoiceEQData.Bass = 0;
            newModel.VoiceEQData.Mids = 0;
            newModel.VoiceEQData.Highs = 0;
            #endregion

            // Returns a new object on each call, so callers never share default data.
            return newModel;
        }
    }
}
