/*
 * Contract for the raw readings table. It creates one record, updates a batch, and lists records
 * of one device type within a date range and processed state. Each listed record is paired with an
 * optional asset id in IotDataAndAssetRecordDTO.
 */
using TELMEVO.IoT.Data.Core.Entities.DTOs.IotData;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.Repositories.Interfaces;

public interface IIotDataRecordsRepository
{
    Task<List<IotDataAndAssetRecordDTO>> GetIotDataRecordsWithAssetMappingAsync(
        DateTime fromDate, 
        DateTime toDate, 
        DeviceTypes deviceType, 
        bool isProcessed);
    
    Task CreateIotDataAsync(IotDataRecordsDBO iotData);
    
    Task UpdateIotDataRecordsAsync(List<IotDataRecordsDBO> iotDataRecords);
}
