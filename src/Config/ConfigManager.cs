/*
 * Keeps the app settings in a lazily created singleton. It reads a JSON file in the app data
 * directory once, at construction, and falls back to defaults when the file is absent or
 * unreadable. Each setter changes the in-memory model and rewrites the whole file. For skin and
 * language, the setter then calls every registered listener with the new value. Getters read only
 * the in-memory copy, so file edits after startup are seen only through an explicit Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using QuadeRex.Utils;

namespace QuadeRex.Config
{
    /// <summary>
    /// 程序设置：保存在程序数据目录的一个设置文件中，读取一次，每次修改后写入
    /// </summary>
    public class ConfigManager
    {
        private static readonly string CONFIG_FILE_NAME = "config.json";

        public const int SKIN_TYPE_LIGHT = 0;
        public const int SKIN_TYPE_DARK = 1;

        public const int LANGUAGE_TYPE_ENG = 0;
        public const int LANGUAGE_TYPE_ESP = 1;
        public const int LANGUAGE_TYPE_FRA = 2;
        public const int LANGUAGE_TYPE_MAN = 3;

        /// <summary>
        /// These are delegate types only. Listeners receive the new value after it has already been
        /// saved.
        /// </summary>
        public class Callback
        {
            public delegate void ConfigSkinTypeChanged(int skinType);
            public delegate void ConfigLanguageTypeChanged(int languageType);
        }

        /// <summary>
        /// 设置项及默认值
        /// </summary>
        public class ConfigModel
        {
            /// <summary>
            /// The initializers are the defaults for a fresh model and for any property missing
            /// from the JSON file.
            /// </summary>
            public int SkinType { get; set; } = SKIN_TYPE_LIGHT;
            public int LanguageType { get; set; } = LANGUAGE_TYPE_ENG;
            public bool RestartEnable { get; set; }
            public bool AutoUpdateEnable { get; set; } = true;

            // 产品配置
            public bool SupportLanguageEng { get; set; } = true;
            public bool SupportLanguageEsp { get; set; } = true;
            public bool SupportLanguageFra { get; set; } = true;
            public bool SupportLanguageMan { get; set; } = true;
            public bool SupportLocalUpgrade { get; set; } = true;
            public bool LogEnable { get; set; }
        }

        /// <summary>
        /// Guards only the creation of the singleton. Reads and writes of config take no lock.
        /// </summary>
        private static readonly object instanceLock = new object();

        private static ConfigManager instance;

        /// <summary>
        /// Never null after construction, because Load substitutes a default model whenever
        /// deserializing yields nothing.
        /// </summary>
        private ConfigModel config;

        private readonly List<Callback.ConfigSkinTypeChanged> listSkinTypeChanged = new List<Callback.ConfigSkinTypeChanged>();

        private readonly List<Callback.ConfigLanguageTypeChanged> listLanguageTypeChanged = new List<Callback.ConfigLanguageTypeChanged>();

        /// <summary>
        /// 日志是否写入日志文件
        /// </summary>
        public static bool IsLogEnable => Instance.config.LogEnable;

        /// <summary>
        /// Creating the instance under the lock means the constructor's file read happens once,
        /// even if several threads ask at the same time.
        /// </summary>
        public static ConfigManager Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ConfigManager();
                    }
                    return instance;
                }
            }
        }

        private ConfigManager()
        {
            Load();
        }

        private static string GetConfigFilePath()
        {
            return FileUtils.PathCombine(FileUtils.GetAppDataDirectory(), CONFIG_FILE_NAME);
        }

        /// <summary>
        /// 读取设置文件；文件不存在或无效时使用默认值
        /// </summary>
        public void Load()
        {
            // Stays null when the file is missing, so the default model is used. A file containing
            // JSON null also ends up here as null.
            ConfigModel model = null;
            // Only IO, access-denied and JSON errors are caught and ignored. Any other exception
            // propagates, from the constructor out through Instance.
            try
            {
                string path = GetConfigFilePath();
                if (FileUtils.IsFileExist(path))
                {
                    model = JsonSerializer.Deserialize<ConfigModel>(File.ReadAllText(path));
                }
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is UnauthorizedAccessException)
            {
            }

            config = model ?? new ConfigModel();
        }

        private void Save()
        {
            try
            {
                // Makes sure the directory exists before writing, since Load may have run when it
                // did not.
                FileUtils.CreateDirectory(FileUtils.GetAppDataDirectory());
                // Rewrites the whole file as indented JSON. A failed write is only logged, so the
                // in-memory value and the listeners still change.
                File.WriteAllText(GetConfigFilePath(), JsonSerializer.Serialize(config, new JsonSerializerOptions { WriteIndented = true }));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                LogUtil.Info("ConfigManager", "Save, " + e.Message);
            }
        }

        /// <summary>
        /// 监听者的副本，通知时不持有锁
        /// </summary>
        private static T[] GetCallbacks<T>(List<T> list)
        {
            // Iterating a copy means a callback can add a listener without invalidating the loop,
            // and other threads can register while callbacks run.
            lock (list)
            {
                return list.ToArray();
            }
        }

        #region 肤色

        public bool IsSkinLightType()
        {
            return SKIN_TYPE_LIGHT == config.SkinType;
        }

        public bool IsSkinDarkType()
        {
            return SKIN_TYPE_DARK == config.SkinType;
        }

        /// <summary>
        /// Any int is stored as given. Only 0 and 1 are recognised by the two Is checks, so any
        /// other value makes both return false.
        /// </summary>
        public void SetSkinType(int skinType)
        {
            config.SkinType = skinType;
            Save();

            // Listeners run on the caller's thread after the save, in registration order.
            foreach (Callback.ConfigSkinTypeChanged callback in GetCallbacks(listSkinTypeChanged))
            {
                callback(skinType);
            }
        }

        /// <summary>
        /// Duplicates are not filtered, so a callback added twice fires twice.
        /// </summary>
        public void AddConfigSkinTypeChangedCallback(Callback.ConfigSkinTypeChanged callback)
        {
            lock (listSkinTypeChanged)
            {
                listSkinTypeChanged.Add(callback);
            }
        }

        #endregion

        #region 语言

        public int GetLanguageType()
        {
            return config.LanguageType;
        }

        /// <summary>
        /// Follows the same save-then-notify order as SetSkinType. The value is not checked against
        /// the four language constants.
        /// </summary>
        public void SetLanguageType(int languageType)
        {
            config.LanguageType = languageType;
            Save();

            foreach (Callback.ConfigLanguageTypeChanged callback in GetCallbacks(listLanguageTypeChanged))
            {
                callback(languageType);
            }
        }

        public void AddConfigLanguageTypeChangedCallback(Callback.ConfigLanguageTypeChanged callback)
        {
            lock (listLanguageTypeChanged)
            {
                listLanguageTypeChanged.Add(callback);
            }
        }

        /// <summary>
        /// These product flags come only from the file or from the defaults; this class has no
        /// setter for them.
        /// </summary>
        public bool IsSupportLanguageEng()
        {
            return config.SupportLanguageEng;
        }

        public bool IsSupportLanguageEsp()
        {
            return config.SupportLanguageEsp;
        }

        public bool IsSupportLanguageFra()
        {
            return config.SupportLanguageFra;
        }

        public bool IsSupportLanguageMan()
        {
            return config.SupportLanguageMan;
        }

        #endregion

        #region 开机启动、自动更新

        /// <summary>
        /// Saves immediately but notifies no listener.
        /// </summary>
        public void SetRestartEnable(bool isEnable)
        {
            config.RestartEnable = isEnable;
            Save();
        }

        public bool IsAutoUpdateEnable()
        {
            return config.AutoUpdateEnable;
        }

        public void SetAutoUpdateEnable(bool isEnable)
        {
            config.AutoUpdateEnable = isEnable;
            Save();
        }

        public bool IsSupportLocalUpgrade()
        {
            return config.SupportLocalUpgrade;
        }

        #endregion
    }
}
