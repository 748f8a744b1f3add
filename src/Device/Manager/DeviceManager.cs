/*
 * Declares the state shared by the DeviceManager partial class: a singleton reference, the
 * connection status and its change callbacks, and the step table with the current step. It also
 * holds the command in progress and the previous one, counters for commands and retries, a
 * BlockingCollection of commands and a response timer. StepIndex supplies integer keys 0 to 40 for
 * the step map, and EnumSendCmdSteps numbers the outcomes of a send.
 */
using QuadeRex.Common;
using QuadeRex.Core;
using QuadeRex.Device.Cmds;
using QuadeRex.Utils;
using Microsoft.Win32;
using NAudio.Utils;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace QuadeRex.Device.Manager
{
    public partial class DeviceManager
    {

        #region 声明

        private static string TAG = "DeviceManager";

        // Singleton
        private static DeviceManager instance;

        private DeviceConnectStatusEnum deviceConnectStatus;//设备连接状态

        // 设备连接状态变化回调
        private List<DeviceCallback.DeviceConnectStatusChanged> listDevConnStatus;

        private DeviceImpl deviceImpl;//设备实例化

        private StepInfo[] sendCmdSteps;//命令步骤

        /// <summary>
        /// Keyed by StepIndex values. InitCmdsW9 clears it and refills key 0.
        /// </summary>
        private  Dictionary<int, StepInfo> sendCmdStepsMap; //命令步骤Map

        private StepInfo currentStepInfo;//当前命令步骤

        private BaseCmd currentCmd; // 正在执行的命令 esp double 1

        private BaseCmd lastCmd; // esp double 2

        private int currentCmdCount;//当前命令计数

        private int bleCmdRetryCount; //命令重试计数 

        private int curBleCmdRetryCount;


        private int onceCmdTimes;

        /// <summary>
        /// BlockingCollection supports Add calls and blocking Take calls made from different
        /// threads.
        /// </summary>
        BlockingCollection<BaseCmd> collectionCmds;//线程安全添加命令集合

        /// <summary>
        /// Both System.Threading and System.Timers are imported, so the Timer alias pins this field
        /// to System.Timers.Timer.
        /// </summary>
        private Timer responseTimer;//命令执行时间计时器


        #endregion

        #region  Child

        /// <summary>
        /// Plain named integers, each equal to its numeric suffix, used as keys of sendCmdStepsMap.
        /// </summary>
        class StepIndex
        {
            public const int STEP_INDEX_0 = 0;
            public const int STEP_INDEX_1 = 1;
            public const int STEP_INDEX_2 = 2;
            public const int STEP_INDEX_3 = 3;
            public const int STEP_INDEX_4 = 4;
            public const int STEP_INDEX_5 = 5;
            public const int STEP_INDEX_6 = 6;
            public const int STEP_INDEX_7 = 7;
            public const int STEP_INDEX_8 = 8;
            public const int STEP_INDEX_9 = 9;
            public const int STEP_INDEX_10 = 10;
            public const int STEP_INDEX_11 = 11;
            public const int STEP_INDEX_12 = 12;
            public const int STEP_INDEX_13 = 13;
            public const int STEP_INDEX_14 = 14;
            public const int STEP_INDEX_15 = 15;
            public const int STEP_INDEX_16 = 16;
            public const int STEP_INDEX_17 = 17;
            public const int STEP_INDEX_18 = 18;
            public const int STEP_INDEX_19 = 19;
            public const int STEP_INDEX_20 = 20;
            public const int STEP_INDEX_21 = 21;
            public const int STEP_INDEX_22 = 22;
            public const int STEP_INDEX_23 = 23;
            public const int STEP_INDEX_24 = 24;
            public const int STEP_INDEX_25 = 25;
            public const int STEP_INDEX_26 = 26;
            public const int STEP_INDEX_27 = 27;
            public const int STEP_INDEX_28 = 28;
            public const int STEP_INDEX_29 = 29;
            public const int STEP_INDEX_30 = 30;
            public const int STEP_INDEX_31 = 31;
            public const int STEP_INDEX_32 = 32;
            public const int STEP_INDEX_33 = 33;
            public const int STEP_INDEX_34 = 34;
            public const int STEP_INDEX_35 = 35;
            public const int STEP_INDEX_36 = 36;
            public const int STEP_INDEX_37 = 37;
            public const int STEP_INDEX_38 = 38;
            public const int STEP_INDEX_39 = 39;
            public const int STEP_INDEX_40 = 40;
        }

        /// <summary>
        /// Values run 1, 2, 3 by implicit increment: GETSUCCESS is 1, SENDING 2, GETFAIL 3. None is
        /// 0, so a default-initialised value of this type matches no member.
        /// </summary>
        private enum EnumSendCmdSteps
        {
            STEP_CMD_GETSUCCESS = 1,
            STEP_CMD_SENDING,
            STEP_CMD_GETFAIL
        }

        #endregion
    }
}
