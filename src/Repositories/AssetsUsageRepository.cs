/*
 * Writes usage rows and reads back the newest usage value per asset, both through the shared
 * database context.
 */
using Microsoft.EntityFrameworkCore;
using TELMEVO.IoT.Data.Core.DataContext;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;

namespace TELMEVO.IoT.Data.Core.Repositories
{
    public class AssetsUsageRepository: IAssetsUsageRepository
    {
        private readonly DatabaseContext _databaseContext;

        public AssetsUsageRepository(DatabaseContext databaseContext)
        {
            _databaseContext = databaseContext;
        }

        public async Task AddAssetsUsageAsync(List<AssetsUsageDBO> assetsUsages)
        {
            await _databaseContext.AssetsUsages.AddRangeAsync(assetsUsages).ConfigureAwait(false);
            // Rows are persisted only by this SaveChangesAsync; an empty list adds nothing.
            await _databaseContext.SaveChangesAsync().ConfigureAwait(false);
        }

        public async Task<Dictionary<int, decimal>> GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(
            HashSet<int> assetIds,
            HashSet<int> unitIds)
        {
            // Filters rows to the given assets and units, groups them by asset, and keeps the row
            // with the latest RecordedOn, taking the higher Id on a tie. Example: asset 7 with
            // rows (10:00, Id 3, usage 50) and (10:00, Id 5, usage 60) maps to 60. An empty id set
            // matches no rows and gives an empty dictionary.
            return await _databaseContext.AssetsUsages
                .Where(assetUsage => assetIds.Contains(assetUsage.AssetId)
                                     && unitIds.Contains(assetUsage.UnitId))
                .GroupBy(assetUsage => assetUsage.AssetId)
                .ToDictionaryAsync(
                    group => group.Key,
                    group => group.OrderByDescending(g => g.RecordedOn).ThenByDescending(g => g.Id).First().AssetUsage)
                .ConfigureAwait(false);
        }
    }
}
