namespace Domin.Mods
{
    /// <summary>
    /// 端口状态
    /// </summary>
    public enum PortStates
    {
        /// <summary>
        /// 禁用
        /// </summary>
        Disabled,
        /// <summary>
        /// 在探测设备
        /// </summary>
        Scanning,
        /// <summary>
        /// 工作中
        /// </summary>
        Working
    }
}
