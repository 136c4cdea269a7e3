/*
 * Stores raw device readings, lists them joined to the assets their devices are mapped to, and
 * saves them back in bulk, all through the same database context.
 */
using Microsoft.EntityFrameworkCore;
using TELMEVO.IoT.Data.Core.DataContext;
using TELMEVO.IoT.Data.Core.Entities.DTOs.IotData;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;

namespace TELMEVO.IoT.Data.Core.Repositories
{
    public class IotDataRecordsRepository: IIotDataRecordsRepository
    {
        private readonly DatabaseContext _databaseContext;

        public IotDataRecordsRepository(DatabaseContext databaseContext)
        {
            _databaseContext = databaseContext;
        }

        public async Task CreateIotDataAsync(IotDataRecordsDBO iotData)
        {
            await _databaseContext.IotDataRecords.AddAsync(iotData).ConfigureAwait(false);
            // The reading is written immediately, with one save per call.
            await _databaseContext.SaveChangesAsync().ConfigureAwait(false);
        }

        public async Task<List<IotDataAndAssetRecordDTO>> GetIotDataRecordsWithAssetMappingAsync(
            DateTime fromDate,
            DateTime toDate,
            DeviceTypes deviceType,
            bool isProcessed)
        {
            // Keeps active readings of the requested device type whose CreatedOn lies inside the
            // window, both ends included, and whose processed flag matches the request, then
            // left-joins them to active asset mappings on device id. A reading whose device has no
            // active mapping still appears, with AssetId null. A reading whose device has two
            // active mappings appears twice, once per asset. Results come oldest first.
            return await _databaseContext.IotDataRecords
                .Where(iotData => iotData.CreatedOn >= fromDate
                                  && iotData.CreatedOn <= toDate
                                  && iotData.IsProcessed == isProcessed
                                  && iotData.DeviceType == deviceType
                                  && iotData.Status == Status.Active)
                .GroupJoin(
                    _databaseContext.AssetIotDevices.Where(assetMapping => assetMapping.Status == Status.Active),
                    iotData => iotData.DeviceId,
                    assetMapping => assetMapping.DeviceId,
                    (iotData, assetMapping) => new { iotData, assetMapping })
                .SelectMany(
                    x => x.assetMapping.DefaultIfEmpty(),
                    (x, assetMapping) => new IotDataAndAssetRecordDTO
                    {
                        AssetId = assetMapping != null ? assetMapping.AssetId : null,
                        IotDataRecord = x.iotData
                    })
                .OrderBy(x => x.IotDataRecord.CreatedOn)
                .ToListAsync().ConfigureAwait(false);
        }

        public async Task UpdateIotDataRecordsAsync(List<IotDataRecordsDBO> iotDataRecords)
        {
            // UpdateRange marks every given record as modified, so all of its columns are written
            // by the save that follows.
            _databaseContext.IotDataRecords.UpdateRange(iotDataRecords);
            await _databaseContext.SaveChangesAsync().ConfigureAwait(false);
        }
    }
}
