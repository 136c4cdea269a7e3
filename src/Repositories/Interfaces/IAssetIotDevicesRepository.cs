/*
 * Contract that returns the device-to-asset mapping row for one device id, or null.
 */
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.Repositories.Interfaces;

public interface IAssetIotDevicesRepository
{
    Task<AssetIotDevicesDBO?> GetAssetMappingByDeviceIdAsync(int deviceId);
}
