/*
 * Service contract exposing the query and batch update of IIotDataRecordsRepository with identical
 * signatures. Unlike the repository contract, it has no method for creating a single record.
 */
using TELMEVO.IoT.Data.Core.Entities.DTOs.IotData;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.Services.Interfaces;

public interface IIotDataRecordsService
{
    Task<List<IotDataAndAssetRecordDTO>> GetIotDataRecordsWithAssetMappingAsync(
        DateTime fromDate, 
        DateTime toDate, 
        DeviceTypes deviceType, 
        bool isProcessed);
    
    Task UpdateIotDataRecordsAsync(List<IotDataRecordsDBO> iotDataRecords);
}
