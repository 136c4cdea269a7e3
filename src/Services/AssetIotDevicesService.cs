/*
 * Passes a device id straight through to the asset-mapping repository and returns its result: the
 * device's active asset mapping, or null when there is none.
 */
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;
using TELMEVO.IoT.Data.Core.Services.Interfaces;

namespace TELMEVO.IoT.Data.Core.Services
{
    public class AssetIotDevicesService: IAssetIotDevicesService
    {
        private readonly IAssetIotDevicesRepository _assetIotDevicesRepository;

        public AssetIotDevicesService(IAssetIotDevicesRepository assetIotDevicesRepository)
        {
            _assetIotDevicesRepository = assetIotDevicesRepository;
        }

        public async Task<AssetIotDevicesDBO?> GetAssetMappingByDeviceIdAsync(int deviceId)
        {
            return await _assetIotDevicesRepository.GetAssetMappingByDeviceIdAsync(deviceId).ConfigureAwait(false);
        }
    }
}
