/*
 * Abstract base for device data models. It holds the record key, the timestamp and the observable
 * parts state. Handle fixes the processing order: the subclass's Parse runs first, then its
 * Animation, then the optional DoMore hook. Property changes are raised through Prism's
 * BindableBase.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using CALMENO.Controls.Mods;
using Domin.Mods;
using Prism.Mvvm;
using Prism.Ioc;
using Infrastructure.Abstract;

namespace Domin.Abstract
{
    /// <summary>
    /// 1.只包含数据结构和通用解析方法
    /// 2.不和UI绑定
    /// </summary>
    public abstract class DeviceModelBase : BindableBase
    {

        [NotMapped]
        public Courier courier { get; set; }//重要：如果在解析 里不赋值，会因为NULL报异常

        #region 数据库对象
        [Key, Column(Order = 0)]//主键
        public long Id { get; set; }
        [NotMapped]
        public int DeviceId { get; set; }
        [Column(Order = 1)]
        public DateTime RecordTime { get; set; }

        private VarDevicePartsStates _devicesStates = new VarDevicePartsStates();
        [NotMapped]
        public VarDevicePartsStates DevicesStates
        {
            get => _devicesStates;
            set
            {
                // Equals defers to VarDevicePartsStates' own equality, so assigning an equal value
                // raises no change notification.
                if (Equals(value, _devicesStates)) return;
                _devicesStates = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region Abstract
        /// <summary>
        /// 动效等处理如果想自定义，则需要重写
        /// 父类不起任何作用
        /// </summary>
        protected abstract void Animation();
        /// <summary>
        /// 各种数据的解析，坐标运算，基础数据的加工等
        /// </summary>
        protected abstract void Parse();
        #endregion
        #region Class virtual
        /// <summary>
        /// Animation and DoMore run after Parse, so they see the values Parse produced.
        /// </summary>
        public void Handle()
        {
            Parse();
            Animation();
            DoMore();
        }
        protected virtual void DoMore() { }
        #endregion
        #region 外部引用装置
        /// <summary>
        /// This is resolved when the object is constructed, so the Prism container must be set up
        /// before any device model is created.
        /// </summary>
        public readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();




        #endregion

    }
}
