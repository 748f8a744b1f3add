// Replacement for MaterialDesignThemes (not served by the registry): only the DrawerHost that
// ToolView.xaml uses, a content control that shows its content.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class DrawerHost : ContentControl
    {
    }
}
