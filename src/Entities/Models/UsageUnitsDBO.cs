/*
 * Entity for the usage_units table: a named measurement unit owned by one organisation, with a
 * status and timestamps. UsageUnitsRepository matches rows on Unit, OrganisationId and Status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using TELMEVO.IoT.Data.Core.Entities.Enums;

namespace TELMEVO.IoT.Data.Core.Entities.Models;

[Index("OrganisationId", Name = "organisation_id")]
[Table("usage_units")]
public class UsageUnitsDBO
{
    [Key]
    [Column("id", TypeName = "INT")]
    public int Id { get; set; }

    /// <summary>
    /// Nullable and capped at 50 characters. The repository compares it after trimming and
    /// lowercasing.
    /// </summary>
    [StringLength(50)]
    [Column("unit", TypeName = "VARCHAR(50)")]
    public string? Unit { get; set; }

    [Column("organisation_id", TypeName = "INT")]
    public int OrganisationId { get; set; }

    [Required]
    [Column("status", TypeName = "TINYINT")]
    public Status Status { get; set; } = Status.Active;

    [Column("created_on", TypeName = "DATETIME")]
    public DateTime CreatedOn { get; set; }

    /// <summary>
    /// Nullable. DatabaseContext configures it as generated on add and update, so EF Core expects
    /// the database to supply it.
    /// </summary>
    [Column("modified_on", TypeName = "DATETIME")]
    public DateTime? ModifiedOn { get; set; }
}
