/*
 * Pairs one IoT data record with an asset id, which may be null.
 */
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.Entities.DTOs.IotData;

public class IotDataAndAssetRecordDTO
{
    public int? AssetId { get; set; }
    
    public IotDataRecordsDBO IotDataRecord { get; set; } = null!;
}
