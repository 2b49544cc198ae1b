/*
 * Declares a legality check on a type that reports its outcome through an out message.
 */
using System;
using Domin.Abstract;

namespace Services.Abstract
{
    /// <summary>
    /// 检查器接口
    /// </summary>
    public interface IChecker
    {
        bool IsModsLegal(Type modsType, out string message);
    }
}
