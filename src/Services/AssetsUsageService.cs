/*
 * Forwards usage writes and latest-usage lookups to the usage repository without changing inputs
 * or results.
 */
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;
using TELMEVO.IoT.Data.Core.Services.Interfaces;

namespace TELMEVO.IoT.Data.Core.Services
{
    public class AssetsUsageService: IAssetsUsageService
    {
        private readonly IAssetsUsageRepository _assetsUsageRepository;

        public AssetsUsageService(IAssetsUsageRepository assetsUsageRepository)
        {
            _assetsUsageRepository = assetsUsageRepository;
        }

        public async Task AddAssetsUsageAsync(List<AssetsUsageDBO> assetsUsages)
        {
            await _assetsUsageRepository.AddAssetsUsageAsync(assetsUsages).ConfigureAwait(false);
        }
        
        /// <summary>
        /// The result has one entry per asset with at least one usage row in the given units,
        /// mapped to that asset's most recent usage value; assets with no matching row are absent
        /// from the dictionary, not zero.
        /// </summary>
        public async Task<Dictionary<int, decimal>> GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(
            HashSet<int> assetIds,
            HashSet<int> unitIds)
        {
            return await _assetsUsageRepository.GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(
                assetIds,
                unitIds).ConfigureAwait(false);
        }
    }
}
