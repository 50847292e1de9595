/*
 * Entity Framework Core context that maps four row classes onto their tables. Each table gets a
 * composite key of its identifying columns, and some string columns get length limits. The DbSet
 * properties call Set<T>() on each access instead of storing a set. AuthService creates one of
 * these contexts per check, only to run raw SQL through Database.
 */
using IntegrationKSSS.WebService.Infrastructure.Models;
using Microsoft.EntityFrameworkCore;

namespace IntegrationKSSS.WebService.Infrastructure.Data;

public class LorriVioDbContext : DbContext
{
    public DbSet<RndtSp> RndtSp => Set<RndtSp>();

    public DbSet<RndtSpIc> RndtSpIc => Set<RndtSpIc>();

    public DbSet<RndtSpIi> RndtSpIi => Set<RndtSpIi>();
    
    public DbSet<RndtIpIeAu> RndtIpIeAu => Set<RndtIpIeAu>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<RndtIpIeAu>(entity => 
        {
            entity.ToTable("RNDT_IP_IE_AU");
            
            // A key must be set explicitly because no property follows the Id naming convention.
            // Rows that differ in any one of these six columns are separate entities.
            entity.HasKey(x => new
            {
                x.IP,
                x.VERSION,
                x.IE,
                x.SEQ,
                x.AU,
                x.AUSEQ,
            });
        });
        
        
        modelBuilder.Entity<RndtSp>(entity =>
        {
            entity.ToTable("RNDT_SP");

            // Because SP_VERSION is in the key, one SP value can appear in several rows, one per
            // version.
            entity.HasKey(x => new
            {
                x.SP,
                x.SP_VERSION,
            });
            
            // These limits shape the column types EF assumes for parameters and migrations. EF
            // does not check string lengths before saving.
            entity.Property(x => x.DESCRIPTION).HasMaxLength(255);
            entity.Property(x => x.LAST_COMMENT).HasMaxLength(4000);
        });
        
        modelBuilder.Entity<RndtSpIc>(entity => 
        {
            entity.ToTable("RNDT_SP_IC");

            entity.HasKey(x => new
            {
                x.SP, 
                x.SP_VERSION,
                x.IC,
                x.ICNODE
            });
            
            entity.Property(x => x.IC_SHORT_DESC).HasMaxLength(255);
        });
        
        modelBuilder.Entity<RndtSpIi>(entity => 
        {
            entity.ToTable("RNDT_SP_II");

            // Keyed by the four RndtSpIc key columns plus II and IINODE. No relationship between
            // the two entities is configured in this context.
            entity.HasKey(x => new
            {
                x.SP, 
                x.SP_VERSION,
                x.IC,
                x.ICNODE,
                x.II,
                x.IINODE,
            });
            
            entity.Property(x => x.IIVALUE).HasMaxLength(1000);
        });

        modelBuilder.Entity<RndtSpIc>().HasKey(x => new
        {
            x.SP,
            x.SP_VERSION,
            x.IC,
            x.ICNODE
        });
    }
}
