/*
 * Contract for inserting a batch of asset usage rows and for reading latest usage values for sets
 * of asset ids and unit ids into an int-to-decimal dictionary.
 */
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.Repositories.Interfaces;

public interface IAssetsUsageRepository
{
    Task AddAssetsUsageAsync(List<AssetsUsageDBO> assetsUsages);
    
    Task<Dictionary<int, decimal>> GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(
        HashSet<int> assetIds, 
        HashSet<int> unitIds);
}
