/*
 * Entity for the assets_usage table. Each row is one usage reading for an asset in an
 * organisation, expressed in the usage unit that UnitId points to and stamped with RecordedOn.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace TELMEVO.IoT.Data.Core.Entities.Models;

[Index("AssetId", Name = "asset_id")]
[Index("OrganisationId", Name = "organisation_id")]
[Index("UnitId", Name = "unit_id")]
[Table("assets_usage")]
public class AssetsUsageDBO
{
    [Key]
    [Column("id", TypeName = "INT")]
    public int Id { get; set; }

    [Column("asset_id", TypeName = "INT")]
    public int AssetId { get; set; }

    [Column("organisation_id", TypeName = "INT")]
    public int OrganisationId { get; set; }

    /// <summary>
    /// DECIMAL(10,2) keeps two decimal places, so the largest magnitude is 99999999.99.
    /// </summary>
    [Precision(10, 2)]
    [Column("asset_usage", TypeName = "DECIMAL(10,2)")]
    public decimal AssetUsage { get; set; }

    [Column("unit_id", TypeName = "INT")]
    public int UnitId { get; set; }

    /// <summary>
    /// DatabaseContext gives this column a CURRENT_TIMESTAMP default. EF Core leaves the value to
    /// the database while the property still holds default(DateTime).
    /// </summary>
    [Column("recorded_on", TypeName = "DATETIME")]
    public DateTime RecordedOn { get; set; }
}
