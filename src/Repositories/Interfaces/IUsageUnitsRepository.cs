/*
 * Contract implemented by UsageUnitsRepository, which trims names as well as lowercasing them and
 * returns no entry for an organisation without a match.
 */
namespace TELMEVO.IoT.Data.Core.Repositories.Interfaces;

public interface IUsageUnitsRepository
{
    /// <summary>
    /// Gets active usage units by organization IDs and unit name (case-insensitive).
    /// Returns a dictionary mapping OrganisationId to the usage unit Id for the specified unit type.
    /// </summary>
    Task<Dictionary<int, int>> GetUsageUnitsByOrgIdsAndNameAsync(
        HashSet<int> orgIds,
        string unitName);
}
