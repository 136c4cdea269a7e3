/*
 * Looks up, for a set of organisations, the id of each organisation's active usage unit with a
 * given name, ignoring case and surrounding whitespace. It filters the UsageUnits set of the
 * injected DatabaseContext and loads the matching rows into a dictionary keyed by organisation id.
 */
using Microsoft.EntityFrameworkCore;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.DataContext;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;

namespace TELMEVO.IoT.Data.Core.Repositories;

public class UsageUnitsRepository : IUsageUnitsRepository
{
    private readonly DatabaseContext _databaseContext;

    public UsageUnitsRepository(DatabaseContext databaseContext)
    {
        _databaseContext = databaseContext;
    }

    /// <summary>
    /// Organisations with no match are absent from the result, and an empty orgIds gives an empty
    /// dictionary. ToDictionaryAsync throws if two active rows of one organisation match the name,
    /// because the key would repeat.
    /// </summary>
    public async Task<Dictionary<int, int>> GetUsageUnitsByOrgIdsAndNameAsync(
        HashSet<int> orgIds,
        string unitName)
    {
        // Query active usage units for the given organizations and matching unit name
        var usageUnits = _databaseContext.UsageUnits
            .Where(unit => 
                orgIds.Contains(unit.OrganisationId) && 
                unit.Unit.Trim().ToLower() == unitName.Trim().ToLower() &&
                unit.Status == Status.Active);

        // Convert to dictionary for efficient lookup: OrganisationId -> Unit Id
        return await usageUnits.ToDictionaryAsync(u => u.OrganisationId, u => u.Id)
            .ConfigureAwait(false);
    }
}
