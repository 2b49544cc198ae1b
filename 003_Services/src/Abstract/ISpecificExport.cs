/*
 * Declares a custom Excel export of Ph1000 automatic test results with model, serial number and
 * software version header fields.
 */
using System.Collections.Generic;
using Domin.Mods;

namespace Services.Abstract
{
    /// <summary>
    /// 定制excel导出服务
    /// </summary>
    public interface ISpecificExport
    {
        void Ph1000AutoTestResltToExcel(IEnumerable<Ph1000AutoTestResult> results, string fileName,
            string model, string modelName, IEnumerable<string> testState, string serialNo, string softV);
    }
}
