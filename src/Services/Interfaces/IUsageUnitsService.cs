/*
 * Service counterpart of IUsageUnitsRepository, with the same organisation-to-unit-id lookup.
 */
namespace TELMEVO.IoT.Data.Core.Services.Interfaces;

public interface IUsageUnitsService
{
    Task<Dictionary<int, int>> GetUsageUnitsByOrgIdsAndNameAsync(
        HashSet<int> orgIds,
        string unitName);
}
