/*
 * Contract for saving a device's drive summary payload, taking the combined device-and-drives
 * request.
 */
using TELMEVO.IoT.Data.Core.Entities.DTOs.MapMyIndiaDevices;

namespace TELMEVO.IoT.Data.Core.Services.Interfaces;

public interface IMapMyIndiaDeviceService
{
    Task SaveMapMyIndiaDriveDataAsync(MapMyIndiaDeviceAndDrivesDataDTO request);
}
