/*
 * Turns one incoming device drive payload into a stored raw reading. The device's tenant, id and
 * type are copied onto a new record, the payload's Record part is serialized to JSON text, and the
 * record is saved at once through the IoT record repository.
 */
using Newtonsoft.Json;
using TELMEVO.IoT.Data.Core.Entities.DTOs.MapMyIndiaDevices;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;
using TELMEVO.IoT.Data.Core.Repositories.Interfaces;
using TELMEVO.IoT.Data.Core.Services.Interfaces;

namespace TELMEVO.IoT.Data.Core.Services
{
    public class MapMyIndiaDeviceService: IMapMyIndiaDeviceService
    {
        private readonly IIotDataRecordsRepository _iotDataRecordsRepository;

        public MapMyIndiaDeviceService(
            IIotDataRecordsRepository iotDataRecordsRepository)
        {
            _iotDataRecordsRepository = iotDataRecordsRepository;
        }

        public async Task SaveMapMyIndiaDriveDataAsync(MapMyIndiaDeviceAndDrivesDataDTO request)
        {
            // Records start unprocessed and active, so a listing for unprocessed active readings
            // whose window covers CreatedOn will include them; both timestamps are taken in UTC.
            var iotData = new IotDataRecordsDBO
            {
                OrganisationId = request.Device.TenantId,
                DeviceId = request.Device.Id,
                DeviceType = request.Device.Type,
                Data = JsonConvert.SerializeObject(request.Record),
                IsProcessed = false,
                CreatedOn = DateTime.UtcNow,
                ModifiedOn = DateTime.UtcNow,
                Status = Status.Active
            };

            await _iotDataRecordsRepository.CreateIotDataAsync(iotData).ConfigureAwait(false);
        }
    }
}
