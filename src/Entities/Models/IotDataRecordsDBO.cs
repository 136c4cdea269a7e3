/*
 * Entity for the iot_data_records table, holding one raw reading per row: the sending device and
 * its type, the organisation, the payload as text and an IsProcessed flag. There are indexes on
 * organisation, IsProcessed and CreatedOn. DeviceId has no index here, unlike in
 * asset_iot_devices.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using TELMEVO.IoT.Data.Core.Entities.Enums;

namespace TELMEVO.IoT.Data.Core.Entities.Models;

[Index("OrganisationId", Name = "organisation_id_IDX")]
[Index("IsProcessed", Name = "is_processed_IDX")]
[Index("CreatedOn", Name = "created_on_IDX")]
[Table("iot_data_records")]
public class IotDataRecordsDBO
{
    [Key]
    [Column("id", TypeName = "INT")]
    public int Id { get; set; }

    [Column("organisation_id", TypeName = "INT")]
    public int OrganisationId { get; set; }

    [Column("device_id", TypeName = "INT")]
    public int DeviceId { get; set; }

    [Column("device_type", TypeName = "INT")]
    public DeviceTypes DeviceType { get; set; }

    [Column("data", TypeName = "TEXT")]
    public string? Data { get; set; }

    /// <summary>
    /// A bool stored in a TINYINT column. The record query filters on this flag, and
    /// UpdateIotDataRecordsAsync is the contract method that writes changed records back.
    /// </summary>
    [Column("is_processed", TypeName = "TINYINT")]
    public bool IsProcessed { get; set; }

    [Column("created_on", TypeName = "DATETIME")]
    public DateTime CreatedOn { get; set; }

    [Column("modified_on", TypeName = "DATETIME")]
    public DateTime ModifiedOn { get; set; }

    /// <summary>
    /// Defaults to Active in code; there is no database default for this table.
    /// </summary>
    [Column("status", TypeName = "TINYINT")]
    public Status Status { get; set; } = Status.Active;
}
