namespace QuadeRex.Enums
{
    /// <summary>
    /// 打开/关闭状态
    /// </summary>
    public enum OpenStatusEnum
    {
        Open,
        Close
    }
}
