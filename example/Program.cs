/*
 * Example host for the data layer. It does a host's part, configuration from appsettings.json
 * (overridable by the environment variable ConnectionStrings__Default), DatabaseContext on MariaDB
 * and AddCoreServices, then walks the jobs in a caller's order for one drive payload and prints
 * each result. Usage: dotnet run --project example -- <payload.json> <unit name>
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using TELMEVO.IoT.Data.Core;
using TELMEVO.IoT.Data.Core.DataContext;
using TELMEVO.IoT.Data.Core.Entities.DTOs.MapMyIndiaDevices;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Services.Interfaces;

// The host expects exactly two arguments, the payload path and the unit name. Any other count
// prints the usage line and exits with code 2, which keeps it apart from the validation failure's
// code 1.
if (args.Length != 2)
{
    Console.Error.WriteLine("Usage: dotnet run --project example -- <payload.json> <unit name>");
    return 2;
}

// The content root is the build output directory, so appsettings.json is found beside the binary
// whatever directory dotnet run is started from.
var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = AppContext.BaseDirectory });
// Unlike the tests, there is no fallback string here, so the connection string must come from
// appsettings.json or the environment.
var connectionString = builder.Configuration.GetConnectionString("Default");
builder.Services.AddDbContext<DatabaseContext>(options =>
    options.UseMySql(connectionString, new MariaDbServerVersion(new Version(10, 11))));
builder.Services.AddCoreServices();
using var host = builder.Build();
// AddDbContext registers the context as scoped, so every service is resolved from this one scope,
// which lives until the program returns.
using var scope = host.Services.CreateScope();
var services = scope.ServiceProvider;

// Checked against the DTO's own [Required] attributes, as a web host's model validation would.
var request = JsonConvert.DeserializeObject<MapMyIndiaDeviceAndDrivesDataDTO>(File.ReadAllText(args[0]))
              ?? new MapMyIndiaDeviceAndDrivesDataDTO();
// A payload of JSON null becomes an empty DTO above, so it fails these checks like any other
// incomplete payload. validateAllProperties makes the validator check every validation attribute,
// not only [Required].
var errors = new List<ValidationResult>();
if (!Validator.TryValidateObject(request, new ValidationContext(request), errors, validateAllProperties: true))
{
    foreach (var error in errors)
        Console.Error.WriteLine($"{string.Join(", ", error.MemberNames)}: {error.ErrorMessage}");
    return 1;
}

var device = request.Device;
// The tests expect the saved reading to be unprocessed with CreatedOn near the current UTC time,
// so it falls inside the window listed below.
await services.GetRequiredService<IMapMyIndiaDeviceService>().SaveMapMyIndiaDriveDataAsync(request);
Console.WriteLine($"Saved reading of device {device.Id} ({device.Type}) for organisation {device.TenantId}");

// The tests expect null both for an unmapped device and for one whose only mapping is inactive.
var mapping = await services.GetRequiredService<IAssetIotDevicesService>().GetAssetMappingByDeviceIdAsync(device.Id);
Console.WriteLine(mapping == null
    ? $"Device {device.Id} has no active asset mapping"
    : $"Device {device.Id} is mapped to asset {mapping.AssetId}");

var readingsService = services.GetRequiredService<IIotDataRecordsService>();
var now = DateTime.UtcNow;
// This lists unprocessed readings of every device of this type, not only this device. The tests
// show both window ends are inclusive.
var readings = await readingsService.GetIotDataRecordsWithAssetMappingAsync(now.AddDays(-1), now, device.Type, false);
// A reading appears once per active mapping of its device, or once with a null asset when it has
// none. For example, a device mapped to assets 20 and 21 gives two rows.
foreach (var reading in readings)
    Console.WriteLine($"Unprocessed reading {reading.IotDataRecord.Id} of device {reading.IotDataRecord.DeviceId}, " +
                      $"asset {reading.AssetId?.ToString() ?? "none"}");

// A reading listed once per asset is one tracked record, written back once.
var records = readings.Select(reading => reading.IotDataRecord).Distinct().ToList();
foreach (var record in records)
{
    record.IsProcessed = true;
    record.ModifiedOn = DateTime.UtcNow;
}
// The count printed is of distinct records, so it can be lower than the number of listing rows.
await readingsService.UpdateIotDataRecordsAsync(records);
Console.WriteLine($"Marked {records.Count} reading(s) processed");

// The result is keyed by organisation id. The tests expect the name to match after trimming and
// ignoring case, so " KM " matches "Km  ", and inactive units to be left out.
var units = await services.GetRequiredService<IUsageUnitsService>().GetUsageUnitsByOrgIdsAndNameAsync(
    new HashSet<int> { device.TenantId }, args[1]);
if (!units.TryGetValue(device.TenantId, out var unitId))
{
    Console.WriteLine($"Organisation {device.TenantId} has no active usage unit '{args[1]}'");
    return 0;
}
Console.WriteLine($"Usage unit '{args[1]}' of organisation {device.TenantId} has id {unitId}");
// Usage is kept per asset, so an unmapped device has nothing to add to. Both this case and a
// missing unit end with code 0.
if (mapping == null)
    return 0;

var usageService = services.GetRequiredService<IAssetsUsageService>();
var assetIds = new HashSet<int> { mapping.AssetId };
var unitIds = new HashSet<int> { unitId };
var before = await usageService.GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(assetIds, unitIds);
// An asset with no usage is absent from the result, so this gives 0. That is why the message
// checks Count rather than latest.
var latest = before.GetValueOrDefault(mapping.AssetId);
Console.WriteLine(before.Count == 0
    ? $"Asset {mapping.AssetId} has no usage in unit {unitId} yet"
    : $"Latest usage of asset {mapping.AssetId} before: {latest}");

// Drive distances are summed, and a null Data gives 0. For example, drives of 12.5 and 7.5 on a
// latest usage of 100 store 120.
var distance = request.Record.Data?.Sum(drive => drive.Movement.Distance) ?? 0;
// RecordedOn is left unset and, as the tests expect, the database fills it in. A later row still
// wins the read below, while a tie on timestamp goes to this row's higher id.
await usageService.AddAssetsUsageAsync(new List<AssetsUsageDBO>
{
    new() { AssetId = mapping.AssetId, OrganisationId = device.TenantId, AssetUsage = latest + distance, UnitId = unitId }
});
var after = await usageService.GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(assetIds, unitIds);
Console.WriteLine($"Added drive distance {distance}; latest usage of asset {mapping.AssetId} after: {after[mapping.AssetId]}");
return 0;
