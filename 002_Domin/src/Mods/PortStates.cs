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
        Disuse,
        /// <summary>
        /// 在探测设备
        /// </summary>
        Scan,
        /// <summary>
        /// 工作中
        /// </summary>
        Working
    }
}
