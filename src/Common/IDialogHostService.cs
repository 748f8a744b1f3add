/*
 * Declares the dialog service that the app registers as a container singleton.
 */
namespace QuadeRex.Common
{
    /// <summary>
    /// 对话框服务，页面的视图模型由容器注入
    /// </summary>
    public interface IDialogHostService
    {
    }

    public class DialogHostService : IDialogHostService
    {
    }
}
