/*
 * Entity for the asset_iot_devices table. Each row links one device to one asset within an
 * organisation and records the device's type and an optional text snapshot of the device. There
 * are indexes on organisation, asset, device and device type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using TELMEVO.IoT.Data.Core.Entities.Enums;

namespace TELMEVO.IoT.Data.Core.Entities.Models;

[Index("OrganisationId", Name = "iot_devices_organisation_id_IDX")]
[Index("AssetId", Name = "asset_id_IDX")]
[Index("DeviceId", Name = "device_id_IDX")]
[Index("DeviceType", Name = "device_type_IDX")]
[Table("asset_iot_devices")]
public class AssetIotDevicesDBO
{
    [Key]
    [Column("id", TypeName = "INT")]
    public int Id { get; set; }

    [Column("organisation_id", TypeName = "INT")]
    public int OrganisationId { get; set; }

    [Column("asset_id", TypeName = "INT")]
    public int AssetId { get; set; }

    [Column("device_id", TypeName = "INT")]
    public int DeviceId { get; set; }

    /// <summary>
    /// Stored as the enum's integer value, which is 1 or 2 for the defined members.
    /// </summary>
    [Column("device_type", TypeName = "INT")]
    public DeviceTypes DeviceType { get; set; }

    [Column("device_snapshot", TypeName = "TEXT")]
    public string? DeviceSnapshot { get; set; }

    [Column("created_on", TypeName = "DATETIME")]
    public DateTime CreatedOn { get; set; }

    [Column("modified_on", TypeName = "DATETIME")]
    public DateTime ModifiedOn { get; set; }

    /// <summary>
    /// New instances default to Active in code, so an entity created without setting Status is
    /// saved as active. This is a CLR initialiser, not a database default.
    /// </summary>
    [Column("status", TypeName = "TINYINT")]
    public Status Status { get; set; } = Status.Active;
}
