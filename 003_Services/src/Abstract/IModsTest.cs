using System;
using Domin.Abstract;

namespace Services.Abstract
{
    /// <summary>
    /// 数学模型检查接口
    /// </summary>
    public interface IModsTest
    {
        /// <summary>
        /// 执行所有的检查测试项
        /// </summary>
        bool ModCommonTest(Type t,out string result);
    }
}
