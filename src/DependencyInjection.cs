/*
 * Registers the data layer's five services and four repositories with the container, each as
 * scoped, so one instance of each is created per scope and services get their repository
 * dependencies from that same scope. Call AddCoreServices once while building the service
 * collection, before anything resolves these interfaces.
 */
using Microsoft.Extensions.DependencyInjection;
using TELMEVO.IoT.Data.Core.Repositories;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;
using TELMEVO.IoT.Data.Core.Services;
using TELMEVO.IoT.Data.Core.Services.Interfaces;

namespace TELMEVO.IoT.Data.Core;


public static class DependencyInjection
{
    public static void AddCoreServices(this IServiceCollection services)
    {
        services.AddScoped<IMapMyIndiaDeviceService, MapMyIndiaDeviceService>();
        services.AddScoped<IAssetIotDevicesService, AssetIotDevicesService>();
        services.AddScoped<IIotDataRecordsService, IotDataRecordsService>();
        services.AddScoped<IAssetsUsageService, AssetsUsageService>();
        services.AddScoped<IUsageUnitsService, UsageUnitsService>();
        
        services.AddScoped<IIotDataRecordsRepository, IotDataRecordsRepository>();
        services.AddScoped<IAssetIotDevicesRepository, AssetIotDevicesRepository>();
        services.AddScoped<IAssetsUsageRepository, AssetsUsageRepository>();
        services.AddScoped<IUsageUnitsRepository, UsageUnitsRepository>();
    }
}
