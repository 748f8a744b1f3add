/*
 * Gives pages their language text, skin colours and bundled images. The language and skin choice
 * are read from ConfigManager on every call, so a change takes effect the next time a page asks.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using QuadeRex.Config;

/**
 * PageViewUtils：页面的语言文字、默认肤色与图片
 */
namespace QuadeRex.Utils
{
    public class PageViewUtils
    {
        private PageViewUtils()
        {
        }

        /**
         * @brief 键在当前语言中的文字
         */
        public static string GetLanguageString(string key)
        {
            return TextConstUtils.GetText(key, ConfigManager.Instance.GetLanguageType());
        }

        /**
         * @brief 当前肤色的页面背景与文字颜色
         */
        public static void SetDefaultUI(Control control)
        {
            if (ConfigManager.Instance.IsSkinLightType())
            {
                // Each call creates new brushes, so controls do not share brush instances.
                control.Background = new SolidColorBrush(Colors.White);
                control.Foreground = new SolidColorBrush(Colors.Black);
            }
            else
            {
                control.Background = new SolidColorBrush(Color.FromRgb(34, 34, 34));
                control.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        /**
         * @brief 程序资源中的图片：Resources/Images/名称+扩展名
         */
        public static ImageSource GetImage(string name, string extension)
        {
            return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/" + name + extension));
        }
    }
}
