/*
 * Tests of the data layer against the MariaDB that db/start.sh starts, through the services as
 * AddCoreServices registers them over a real DatabaseContext: first one test per job, then the
 * rules those jobs rest on. Every test starts on empty tables, and tests run one at a time. The
 * setting ConnectionStrings__Default points them at another server.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using TELMEVO.IoT.Data.Core;
using TELMEVO.IoT.Data.Core.DataContext;
using TELMEVO.IoT.Data.Core.Entities.DTOs.IotDevices;
using TELMEVO.IoT.Data.Core.Entities.DTOs.MapMyIndiaDevices;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Entities.ValueObjects;
using TELMEVO.IoT.Data.Core.Services.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TELMEVO.IoT.Data.Core.Tests;

/// <summary>
/// xUnit builds a new instance per test, so each test gets its own host, scope and context.
/// Parallelization is disabled because every test truncates the same tables.
/// </summary>
public class DataLayerTests : IDisposable
{
    /// <summary>
    /// The fixed reference time has DateTimeKind Unspecified. The listing helper's window is this
    /// time plus or minus one hour.
    /// </summary>
    private static readonly DateTime _noon = new(2024, 5, 1, 12, 0, 0);

    private readonly IHost _host;
    private readonly IServiceScope _scope;
    private readonly DatabaseContext _databaseContext;

    public DataLayerTests()
    {
        var builder = Host.CreateApplicationBuilder();
        // The fallback is used only when no "Default" connection string is configured, for example
        // through the environment variable.
        var connectionString = builder.Configuration.GetConnectionString("Default")
                               ?? "Server=127.0.0.1;Port=3306;Database=iot_data;User=iot;Password=iot";
        builder.Services.AddDbContext<DatabaseContext>(options =>
            options.UseMySql(connectionString, new MariaDbServerVersion(new Version(10, 11))));
        builder.Services.AddCoreServices();
        _host = builder.Build();
        _scope = _host.Services.CreateScope();
        _databaseContext = Get<DatabaseContext>();
        // TRUNCATE empties each table and, in MariaDB, resets its auto-increment counter, so ids
        // restart for every test.
        foreach (var table in new[] { "asset_iot_devices", "iot_data_records", "assets_usage", "usage_units" })
            _databaseContext.Database.ExecuteSqlRaw("TRUNCATE TABLE " + table);
    }

    public void Dispose()
    {
        // The scope is disposed before the host that owns its root provider.
        _scope.Dispose();
        _host.Dispose();
    }

    /// <summary>
    /// Services come from the test's scope, so they are resolved in the same scope as
    /// _databaseContext.
    /// </summary>
    private T Get<T>() where T : notnull => _scope.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Readings are written straight through the context, bypassing the services. Organisation is
    /// always 1, ModifiedOn equals CreatedOn, and each call saves on its own, so ids rise in call
    /// order.
    /// </summary>
    private void AddReading(int deviceId, DateTime createdOn, DeviceTypes type = DeviceTypes.MapMyIndiaDevice,
        bool isProcessed = false, Status status = Status.Active)
    {
        _databaseContext.IotDataRecords.Add(new IotDataRecordsDBO
        {
            OrganisationId = 1, DeviceId = deviceId, DeviceType = type, IsProcessed = isProcessed,
            CreatedOn = createdOn, ModifiedOn = createdOn, Status = status
        });
        _databaseContext.SaveChanges();
    }

    private void AddMapping(int deviceId, int assetId, Status status = Status.Active)
    {
        _databaseContext.AssetIotDevices.Add(new AssetIotDevicesDBO
        {
            OrganisationId = 1, AssetId = assetId, DeviceId = deviceId, DeviceType = DeviceTypes.MapMyIndiaDevice,
            CreatedOn = _noon, ModifiedOn = _noon, Status = status
        });
        _databaseContext.SaveChanges();
    }

    /// <summary>
    /// After SaveChanges EF fills in the generated Id on the returned row, which the tests compare
    /// against.
    /// </summary>
    private UsageUnitsDBO AddUnit(int organisationId, string unit, Status status = Status.Active)
    {
        var row = new UsageUnitsDBO { OrganisationId = organisationId, Unit = unit, Status = status };
        _databaseContext.UsageUnits.Add(row);
        _databaseContext.SaveChanges();
        return row;
    }

    /// <summary>
    /// This goes through the service with an explicit RecordedOn, blocking on the task because the
    /// helper is synchronous.
    /// </summary>
    private void AddUsage(int assetId, int unitId, decimal usage, DateTime recordedOn) =>
        Get<IAssetsUsageService>().AddAssetsUsageAsync(new List<AssetsUsageDBO>
        {
            new() { AssetId = assetId, OrganisationId = 1, UnitId = unitId, AssetUsage = usage, RecordedOn = recordedOn }
        }).GetAwaiter().GetResult();

    private Task<List<Entities.DTOs.IotData.IotDataAndAssetRecordDTO>> ListAsync(bool isProcessed = false) =>
        Get<IIotDataRecordsService>().GetIotDataRecordsWithAssetMappingAsync(
            _noon.AddHours(-1), _noon.AddHours(1), DeviceTypes.MapMyIndiaDevice, isProcessed);

    [Fact]
    public async Task SavesDrivePayloadAsUnprocessedReading()
    {
        var request = new MapMyIndiaDeviceAndDrivesDataDTO
        {
            Device = new DeviceRequestDTO { Id = 7, TenantId = 3, Type = DeviceTypes.MapMyIndiaDevice },
            Record = new MapMyIndiaDrivesData
            {
                Data = new() { new MapMyIndiaDriveRecord { DeviceId = 7, Movement = new() { Distance = 12.5m } } }
            }
        };

        await Get<IMapMyIndiaDeviceService>().SaveMapMyIndiaDriveDataAsync(request);

        var reading = await _databaseContext.IotDataRecords.AsNoTracking().SingleAsync();
        Assert.Equal((3, 7, DeviceTypes.MapMyIndiaDevice, false, Status.Active),
            (reading.OrganisationId, reading.DeviceId, reading.DeviceType, reading.IsProcessed, reading.Status));
        // The Data column holds the payload's Record as JSON, which is read back to check the
        // distance.
        Assert.Equal(12.5m, JsonConvert.DeserializeObject<MapMyIndiaDrivesData>(reading.Data!)!.Data![0].Movement.Distance);
        // CreatedOn is compared with one minute of tolerance either side of the current UTC time.
        Assert.InRange(reading.CreatedOn, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
    }

    [Fact]
    public async Task ListsReadingsWithTheirAsset()
    {
        AddMapping(deviceId: 7, assetId: 70);
        AddReading(deviceId: 7, _noon);

        var reading = Assert.Single(await ListAsync());

        Assert.Equal(70, reading.AssetId);
        Assert.Equal(7, reading.IotDataRecord.DeviceId);
    }

    [Fact]
    public async Task UpdatesReadings()
    {
        AddReading(deviceId: 7, _noon);
        // The records are taken from the listing rather than built anew, so they carry their
        // database ids into the update.
        var records = (await ListAsync()).Select(r => r.IotDataRecord).ToList();
        records.ForEach(r => r.IsProcessed = true);

        await Get<IIotDataRecordsService>().UpdateIotDataRecordsAsync(records);

        Assert.Empty(await ListAsync());
        Assert.Single(await ListAsync(isProcessed: true));
    }

    [Fact]
    public async Task FindsDeviceAssetMapping()
    {
        AddMapping(deviceId: 7, assetId: 70);

        var mapping = await Get<IAssetIotDevicesService>().GetAssetMappingByDeviceIdAsync(7);

        Assert.Equal(70, mapping?.AssetId);
    }

    [Fact]
    public async Task FindsUsageUnitIdsByName()
    {
        var unit = AddUnit(organisationId: 1, "km");

        var units = await Get<IUsageUnitsService>().GetUsageUnitsByOrgIdsAndNameAsync(new HashSet<int> { 1 }, "km");

        Assert.Equal(new Dictionary<int, int> { [1] = unit.Id }, units);
    }

    [Fact]
    public async Task AddsUsageRowWithDatabaseTimestamp()
    {
        await Get<IAssetsUsageService>().AddAssetsUsageAsync(new List<AssetsUsageDBO>
        {
            new() { AssetId = 70, OrganisationId = 1, UnitId = 5, AssetUsage = 42.25m }
        });

        var row = await _databaseContext.AssetsUsages.AsNoTracking().SingleAsync();
        Assert.Equal((70, 5, 42.25m), (row.AssetId, row.UnitId, row.AssetUsage));
        // No RecordedOn was given, so a non-default value must have come from the database.
        Assert.NotEqual(default, row.RecordedOn);
    }

    [Fact]
    public async Task ReadsLatestUsagePerAsset()
    {
        // The rows are added out of time order. The 12:30 row has the highest id, yet the expected
        // 30 comes from the 13:00 row, so the latest row is chosen by RecordedOn.
        AddUsage(assetId: 70, unitId: 5, 10m, _noon);
        AddUsage(assetId: 70, unitId: 5, 30m, _noon.AddHours(1));
        AddUsage(assetId: 70, unitId: 5, 20m, _noon.AddMinutes(30));

        var latest = await Get<IAssetsUsageService>().GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(
            new HashSet<int> { 70 }, new HashSet<int> { 5 });

        Assert.Equal(new Dictionary<int, decimal> { [70] = 30m }, latest);
    }

    [Fact]
    public async Task ListingRules_WindowEndsTypeFlagStatusJoinAndOrder()
    {
        AddMapping(deviceId: 1, assetId: 10);
        AddMapping(deviceId: 2, assetId: 20);
        AddMapping(deviceId: 2, assetId: 21);
        AddMapping(deviceId: 1, assetId: 11, Status.Inactive);
        AddReading(deviceId: 1, _noon.AddHours(1));
        AddReading(deviceId: 2, _noon);
        AddReading(deviceId: 3, _noon.AddHours(-1));
        AddReading(deviceId: 1, _noon.AddHours(-1).AddSeconds(-1));
        AddReading(deviceId: 1, _noon.AddHours(1).AddSeconds(1));
        AddReading(deviceId: 1, _noon, isProcessed: true);
        AddReading(deviceId: 1, _noon, status: Status.Inactive);
        AddReading(deviceId: 1, _noon, type: DeviceTypes.IotBoard);

        var rows = await ListAsync();

        // The three readings that qualify yield four rows because device 2 has two mappings, and
        // the rows come in ascending CreatedOn order.
        Assert.Equal(new[] { _noon.AddHours(-1), _noon, _noon, _noon.AddHours(1) },
            rows.Select(r => r.IotDataRecord.CreatedOn));
        // The rows are sorted before comparing because no order is asserted among rows with equal
        // CreatedOn.
        Assert.Equal(new (int, int?)[] { (1, 10), (2, 20), (2, 21), (3, null) },
            rows.Select(r => (r.IotDataRecord.DeviceId, r.AssetId)).OrderBy(r => r));
    }

    [Fact]
    public async Task LatestUsageRules_TieTakesHigherIdAndOthersAreLeftOut()
    {
        // The 50 and 60 rows share a timestamp, so the later insert's higher id gives 60. The
        // later unit 6 row is filtered out by unit, asset 80 is not asked for, and asset 90 has no
        // rows, so it is absent rather than 0.
        AddUsage(assetId: 70, unitId: 5, 50m, _noon);
        AddUsage(assetId: 70, unitId: 5, 60m, _noon);
        AddUsage(assetId: 70, unitId: 6, 99m, _noon.AddHours(1));
        AddUsage(assetId: 80, unitId: 5, 15m, _noon);

        var latest = await Get<IAssetsUsageService>().GetLatestUsageByAssetIdsAndSameTypeUnitIdsAsync(
            new HashSet<int> { 70, 90 }, new HashSet<int> { 5 });

        Assert.Equal(new Dictionary<int, decimal> { [70] = 60m }, latest);
    }

    [Fact]
    public async Task UsageUnitRules_NameTrimmedAndLoweredInactiveAndOtherOrganisationsLeftOut()
    {
        // The stored " KM " and the query "Km  " match after trimming and lowering case.
        // Organisation 2's unit is inactive, organisation 3 is not asked for, and organisation 4's
        // unit has another name.
        var unit = AddUnit(organisationId: 1, " KM ");
        AddUnit(organisationId: 2, "km", Status.Inactive);
        AddUnit(organisationId: 3, "km");
        AddUnit(organisationId: 4, "miles");

        var units = await Get<IUsageUnitsService>().GetUsageUnitsByOrgIdsAndNameAsync(
            new HashSet<int> { 1, 2, 4 }, "Km  ");

        Assert.Equal(new Dictionary<int, int> { [1] = unit.Id }, units);
    }

    [Fact]
    public async Task MappingRules_InactiveOrMissingMappingGivesNull()
    {
        // An inactive mapping for device 7 and no mapping at all for device 8 must both give null.
        AddMapping(deviceId: 7, assetId: 70, Status.Inactive);

        Assert.Null(await Get<IAssetIotDevicesService>().GetAssetMappingByDeviceIdAsync(7));
        Assert.Null(await Get<IAssetIotDevicesService>().GetAssetMappingByDeviceIdAsync(8));
    }
}
