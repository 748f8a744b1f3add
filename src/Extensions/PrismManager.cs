/*
 * Holds the region name for the main window's page area.
 */
namespace QuadeRex.Extensions
{
    public static class PrismManager
    {
        // 主窗口的页面区域
        public static readonly string MainViewRegionName = "MainViewRegion";
    }
}
