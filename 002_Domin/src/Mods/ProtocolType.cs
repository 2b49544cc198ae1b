namespace Domin.Mods
{
    /// <summary>
    /// Members are numbered by position, so EPSeries is 0 and the default. Keep existing order;
    /// several device models may share one protocol, as the EP series shares EPSeries.
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>
        /// EP系列设备协议
        /// </summary>
        EPSeries,
        /// <summary>
        /// PH5000设备协议
        /// </summary>
        Ph5000,
        /// <summary>
        /// PH1000设备协议
        /// </summary>
        Ph1000,
        /// <summary>
        /// PC1800设备协议
        /// </summary>
        Pc1800,
        /// <summary>
        /// PH1800设备协议
        /// </summary>
        Ph18Series,
        /// <summary>
        /// PH1100协议
        /// </summary>
        Ph1100
    }
}
