/*
 * Data carrier describing a device in a request: its id, Ssid, product and tenant ids, type,
 * timestamps and status. It has no validation attributes of its own.
 */
using TELMEVO.IoT.Data.Core.Entities.Enums;

namespace TELMEVO.IoT.Data.Core.Entities.DTOs.IotDevices;

public class DeviceRequestDTO
{
    public int Id { get; set; }
    
    public string Ssid { get; set; } = null!;
    
    public int ProductId { get; set; }
    
    public int TenantId { get; set; }
    
    public DeviceTypes Type { get; set; }
    
    public DateTime CreatedOn { get; set; }
    
    public DateTime ModifiedOn { get; set; }

    public Status Status { get; set; }
}
