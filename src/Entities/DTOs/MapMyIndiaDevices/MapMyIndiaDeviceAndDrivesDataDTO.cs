/*
 * Request body that pairs a device description with its drive summary payload. Both properties
 * carry Required validation with the same message, and SaveMapMyIndiaDriveDataAsync takes this
 * type.
 */
using System.ComponentModel.DataAnnotations;
using TELMEVO.IoT.Data.Core.Entities.DTOs.IotDevices;
using TELMEVO.IoT.Data.Core.Entities.ValueObjects;

namespace TELMEVO.IoT.Data.Core.Entities.DTOs.MapMyIndiaDevices;

public class MapMyIndiaDeviceAndDrivesDataDTO
{
    [Required(ErrorMessage = "Field is required")] 
    public DeviceRequestDTO Device { get; set; } = null!;
    
    [Required(ErrorMessage = "Field is required")] 
    public MapMyIndiaDrivesData Record { get; set; } = null!;
}
