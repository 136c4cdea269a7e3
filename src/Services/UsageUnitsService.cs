/*
 * Forwards a lookup of usage units by a set of organisation ids and a unit name to the units
 * repository and returns its dictionary unchanged.
 */
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;
using TELMEVO.IoT.Data.Core.Services.Interfaces;

namespace TELMEVO.IoT.Data.Core.Services
{
    public class UsageUnitsService: IUsageUnitsService
    {
        private readonly IUsageUnitsRepository _usageUnitsRepository;

        public UsageUnitsService(IUsageUnitsRepository usageUnitsRepository)
        {
            _usageUnitsRepository = usageUnitsRepository;
        }

        public async Task<Dictionary<int,int>> GetUsageUnitsByOrgIdsAndNameAsync(HashSet<int> orgIds,
            string unitName)
        {
            return await _usageUnitsRepository.GetUsageUnitsByOrgIdsAndNameAsync(orgIds, unitName)
                .ConfigureAwait(false);
        }
    }
}
