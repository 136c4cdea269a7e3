/*
 * EF Core context that exposes the four tables of this layer. It adds model rules that the
 * attributes cannot express: named primary keys, database-side defaults and generated values,
 * exclusion of two tables from migrations, and NoAction on delete for every foreign key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using TELMEVO.IoT.Data.Core.Entities.Enums;
using TELMEVO.IoT.Data.Core.Entities.Models;

namespace TELMEVO.IoT.Data.Core.DataContext;

public class DatabaseContext : DbContext
{
    /// <summary>
    /// Set only by the two-argument constructor; the parameterless constructor leaves it null.
    /// </summary>
    private IConfiguration _configuration;

    public DatabaseContext()
    {
    }

    public DatabaseContext(
        DbContextOptions<DatabaseContext> options,
        IConfiguration configuration) : base(options)
    {
        _configuration = configuration;
    }
    
    public DbSet<AssetIotDevicesDBO> AssetIotDevices { get; set; }
    
    public DbSet<IotDataRecordsDBO> IotDataRecords { get; set; }
    
    public DbSet<AssetsUsageDBO> AssetsUsages { get; set; }
    
    public DbSet<UsageUnitsDBO> UsageUnits { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<AssetsUsageDBO>(entity =>
        {
            // Gives the primary key constraint the name PRIMARY.
            entity.HasKey(e => e.Id).HasName("PRIMARY");
            entity.Property(e => e.RecordedOn).HasDefaultValueSql("CURRENT_TIMESTAMP");
        });
        
        // The table stays in the model for querying, but migrations never create or alter it.
        modelBuilder.Entity<AssetsUsageDBO>().ToTable("assets_usage", t => t.ExcludeFromMigrations());
        
        modelBuilder.Entity<UsageUnitsDBO>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PRIMARY");
            entity.Property(e => e.CreatedOn).HasDefaultValueSql("CURRENT_TIMESTAMP");
            // The database is expected to supply this value on both insert and update.
            entity.Property(e => e.ModifiedOn).ValueGeneratedOnAddOrUpdate();
            // The database default of 1 is the value of Status.Active. With Active as the sentinel,
            // EF Core still writes Inactive (0) on insert instead of leaving it to that default.
            entity.Property(e => e.Status).HasDefaultValueSql("'1'").HasSentinel(Status.Active);
        });
        // Like assets_usage, this table is queryable but left out of migrations.
        modelBuilder.Entity<UsageUnitsDBO>().ToTable("usage_units", t => t.ExcludeFromMigrations());
        
        base.OnModelCreating(modelBuilder);

        // Runs after base.OnModelCreating so it sees the built model. Every foreign key is set to
        // NoAction, so deleting a principal row never cascades through EF Core.
        foreach (var foreignKey in modelBuilder.Model.GetEntityTypes().SelectMany(e => e.GetForeignKeys()))
            foreignKey.DeleteBehavior = DeleteBehavior.NoAction;
    }
}
