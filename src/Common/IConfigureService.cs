namespace QuadeRex.Common
{
    /// <summary>
    /// 程序启动后配置
    /// </summary>
    public interface IConfigureService
    {
        void Configure();
    }
}
