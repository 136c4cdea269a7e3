/*
 * Service counterpart of IAssetIotDevicesRepository, with the same single lookup and nullable
 * result.
 */
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.Services.Interfaces;

public interface IAssetIotDevicesService
{
    Task<AssetIotDevicesDBO?> GetAssetMappingByDeviceIdAsync(int deviceId);
}
