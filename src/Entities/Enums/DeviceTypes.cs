/*
 * Device kinds stored as integers in the device_type columns, numbered from 1.
 */
namespace TELMEVO.IoT.Data.Core.Entities.Enums;


public enum DeviceTypes
{
    IotBoard = 1,
    MapMyIndiaDevice = 2
}
