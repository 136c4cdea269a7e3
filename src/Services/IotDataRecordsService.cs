/*
 * Thin pass-through over the IoT record repository that lists readings in a time window with the
 * asset each reading's device is mapped to, and saves changes to readings. Both calls use the same
 * record entity type, so records returned by the listing can be changed and passed back for
 * saving.
 */
using TELMEVO.IoT.Data.Core.Entities.DTOs.IotData;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;
using TELMEVO.IoT.Data.Core.Services.Interfaces;

namespace TELMEVO.IoT.Data.Core.Services
{
    public class IotDataRecordsService: IIotDataRecordsService
    {
        private readonly IIotDataRecordsRepository _iotDataRecordsRepository;

        public IotDataRecordsService(IIotDataRecordsRepository iotDataRecordsRepository)
        {
            _iotDataRecordsRepository = iotDataRecordsRepository;
        }

        public async Task<List<IotDataAndAssetRecordDTO>> GetIotDataRecordsWithAssetMappingAsync(
            DateTime fromDate,
            DateTime toDate,
            DeviceTypes deviceType,
            bool isProcessed)
        {
            return await _iotDataRecordsRepository.GetIotDataRecordsWithAssetMappingAsync(
                fromDate,
                toDate,
                deviceType,
                isProcessed).ConfigureAwait(false);
        }

        /// <summary>
        /// Every record in the list is written back in full, not just its changed fields.
        /// </summary>
        public async Task UpdateIotDataRecordsAsync(List<IotDataRecordsDBO> iotDataRecords)
        {
            await _iotDataRecordsRepository.UpdateIotDataRecordsAsync(iotDataRecords).ConfigureAwait(false);
        }
    }
}
