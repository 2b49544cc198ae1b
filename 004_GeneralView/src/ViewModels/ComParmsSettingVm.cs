/*
 * Edits the communication parameters of each protocol and keeps the device id of the
 * data-acquisition entries in step with them. The constructor loads every CommParams row into a
 * bindable collection and all InfoOfGetData rows into a list through the container's UnitOfWork.
 * Confirm pushes each row's DeviceIds onto the entries of the device types its protocol maps to,
 * saves and closes the window, while SetToDefault overwrites the rows from
 * PmEntities.DefaultParamses. Failures in either command are logged and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Domin.Concrete;
using Domin.Entities;
using Domin.Mods.Enums;
using Infrastructure.Abstract;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;

namespace GeneralView.ViewModels
{
    public class ComParmsSettingVm : BindableBase
    {
        private ObservableCollection<CommParams> _commParamses;
        public List<InfoOfGetData> InfoOfGetDatas;
        private readonly UnitOfWork _unit;
        private readonly ILogger _logger;

        public ComParmsSettingVm()
        {
            _unit = ContainerLocator.Current.Resolve<UnitOfWork>();
            _logger = ContainerLocator.Current.Resolve<ILogger>();
            CommParamses = new ObservableCollection<CommParams>(_unit.CommParamsRepository.Retrieve());
            InfoOfGetDatas = _unit.GetDataInfoRepository.Retrieve().ToList();
        }

        public ObservableCollection<CommParams> CommParamses
        {
            get => _commParamses;
            set
            {
                _commParamses = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand<Window> ConfirmCommand => new DelegateCommand<Window>(Confirm);

        public DelegateCommand SetToDefaultCommand =>
            new DelegateCommand(SetToDefault);

        private void Confirm(Window w)
        {
            try
            {
                foreach (var info in CommParamses)
                {
                    var deviceTypes = ProtocolToDeviceMapper.GetDeviceTypesFromProtocol(info.ProtocolType);
                    foreach (var type in deviceTypes)
                    {
                        // Every entry whose DeviceType matches gets the same id, e.g. DeviceIds
                        // "3" sets DeviceId 3 on all entries of that type; a value Convert.ToInt32
                        // cannot read throws, and the catch below leaves the window open.
                        var select = InfoOfGetDatas.Where(x => x.DeviceType == type).ToList();
                        select.ForEach(x => { x.DeviceId = Convert.ToInt32(info.DeviceIds); });
                        _unit.GetDataInfoRepository.UpdateList(select);
                    }

                    _unit.CommParamsRepository.Update(info);
                    // Save runs once per row, so if a later row throws, the rows before it are
                    // already saved.
                    _unit.Save();
                }

                w.Close();
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace ?? "");
                MessageBox.Show(e.Message);
            }
        }

        private void SetToDefault()
        {
            try
            {
                foreach (var info in CommParamses)
                {
                    // A protocol with no default entry leaves its row unchanged, but the row is
                    // still passed to Update.
                    var defaults = PmEntities.DefaultParamses.FirstOrDefault(p => p.ProtocolType == info.ProtocolType);
                    // Values are read from the defaults and written into info.
                    if (defaults != null) Copy(defaults, info, "Id");

                    _unit.CommParamsRepository.Update(info);
                }

                // Most CommParams properties raise no change notification: a new collection makes
                // the grid show the restored values.
                CommParamses = new ObservableCollection<CommParams>(CommParamses);
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace ?? "");

                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Sets every public property of target, except those named in exceptPropertis, to the
        /// source property of the same name; a target property with no match on source is set to
        /// null. Example: Copy(defaults, info, "Id") keeps info.Id and takes every other value from
        /// defaults.
        /// </summary>
        private void Copy(object source, object target, params string[] exceptPropertis)
        {
            if (target == null || source == null) throw new NullReferenceException();

            var targetType = target.GetType();
            var sourcePropertis = source.GetType().GetProperties();
            foreach (var info in from p in targetType.GetProperties()
                where !exceptPropertis.Contains(p.Name)
                select p)
            {
                var value = sourcePropertis.FirstOrDefault(p => p.Name == info.Name)?.GetValue(source);
                info.SetValue(target, value);
            }
        }
    }
}
