/*
 * Finds the active asset mapping for a device id in the database context's mapping set and returns
 * null when the device has no active row; inactive mappings are ignored.
 */
using Microsoft.EntityFrameworkCore;
using TELMEVO.IoT.Data.Core.DataContext;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;

namespace TELMEVO.IoT.Data.Core.Repositories;

public class AssetIotDevicesRepository: IAssetIotDevicesRepository
{
    private readonly DatabaseContext _databaseContext;

    public AssetIotDevicesRepository(DatabaseContext databaseContext)
    {
        _databaseContext = databaseContext;
    }

    public async Task<AssetIotDevicesDBO?> GetAssetMappingByDeviceIdAsync(int deviceId)
    {
        // No ordering is applied before FirstOrDefaultAsync, so if a device has several active
        // mappings, the database decides which one comes back.
        return await _databaseContext.AssetIotDevices
            .Where(assetMapping => assetMapping.DeviceId == deviceId
                                   && assetMapping.Status == Status.Active)
            .FirstOrDefaultAsync()
            .ConfigureAwait(false);
    }
}
