/*
 * Turns start-at-login on or off by adding or removing a value named after the app under the
 * current user's Run registry key. It also reports whether that value points at the running
 * executable.
 */
using System;
using Microsoft.Win32;

/**
 * StartupUtils：当前用户登录 Windows 时启动程序（当前用户的 Run 项）
 */
namespace QuadeRex.Utils
{
    public class StartupUtils
    {
        private static readonly string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";

        private StartupUtils()
        {
        }

        private static string GetStartupCommand()
        {
            // Quoted so that a path with spaces is read as a single command.
            return "\"" + Environment.ProcessPath + "\"";
        }

        public static bool IsStartupOnPowerOn()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RUN_KEY, false))
            {
                // Compared case-insensitively with the current path, so an entry left by a copy in
                // another folder reads as disabled.
                return key != null && GetStartupCommand().Equals(key.GetValue(SystemUtils.GetAppName()) as string, StringComparison.OrdinalIgnoreCase);
            }
        }

        public static void StartupEnableOnPowerOn()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RUN_KEY))
            {
                key.SetValue(SystemUtils.GetAppName(), GetStartupCommand());
            }
        }

        public static void StartupDisableOnPowerOn()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RUN_KEY, true))
            {
                if (key != null)
                {
                    // With throwOnMissingValue set to false, removing an entry that is not there
                    // does nothing.
                    key.DeleteValue(SystemUtils.GetAppName(), false);
                }
            }
        }
    }
}
