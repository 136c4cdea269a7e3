/*
 * Service contract with the same two members as IAssetsUsageRepository: a batch insert of usage
 * rows and a latest-usage lookup by asset and unit ids.
 */
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.Services.Interfaces;

public interface IAssetsUsageService
{
    Task AddAssetsUsageAsync(List<AssetsUsageDBO> assetsUsages);
    
    Task<Dictionary<int, decimal>> GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(
        HashSet<int> assetIds, 
        HashSet<int> unitIds);
}
