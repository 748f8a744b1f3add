/*
 * Holds the fixed page names for the app's screens: connect, index, settings, tool, headset update
 * and headset touch.
 */
namespace QuadeRex.Extensions
{
    /// <summary>
    /// 页面导航名称
    /// </summary>
    public static class PageViewConfig
    {
        public static readonly string PageConnectView = "ConnectView";
        public static readonly string PageIndexView = "IndexView";
        public static readonly string PageSettingView = "SettingView";
        public static readonly string PageToolView = "ToolView";
        public static readonly string PageHeadsetUpdateView = "HeadsetUpdateView";
        public static readonly string PageHeadsetTouchView = "HeadsetTouchView";
    }
}
