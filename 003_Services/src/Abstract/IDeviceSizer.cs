/*
 * Declares two routines that choose a DeviceType from device models, a results string array and an
 * id list: one named Cdy, one Wbd.
 */
using System.Collections.Generic;
using Domin.Abstract;
using Domin.Mods;

namespace Services.Abstract
{
    public interface IDeviceSizer
    {
        DeviceType DistinguishCdy(List<DeviceModelBase> models, string[] results, List<int> idList);
        DeviceType DistinguishWbd(List<DeviceModelBase> models, string[] results, List<int> idList);
    }
}
