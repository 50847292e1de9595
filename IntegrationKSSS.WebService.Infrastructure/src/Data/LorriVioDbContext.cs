/*
 * Maps three entity classes to the tables RNDT_SP, RNDT_SP_IC and RNDT_SP_II in schema
 * FRITOMES3_DEV. Each table has a composite key, and each child table's key extends its parent's
 * key. The context configures itself from appsettings.json, so callers such as the repository and
 * the auth service create it with a parameterless constructor rather than through dependency
 * injection.
 */
using IntegrationKSSS.WebService.Infrastructure.Models;

namespace IntegrationKSSS.WebService.Infrastructure.Data
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Configuration;

    public class LorriVioDbContext : DbContext
    {
        public DbSet<RndtSp> RndtSp => Set<RndtSp>();
        public DbSet<RndtSpIc> RndtSpIc => Set<RndtSpIc>();
        public DbSet<RndtSpIi> RndtSpIi => Set<RndtSpIi>();

        /// <summary>
        /// Static, so appsettings.json is read once per process when the type is first used; a
        /// changed "LorriVio" connection string takes effect only after a restart.
        /// </summary>
        private static readonly string ConnectionString = new ConfigurationBuilder()
            .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
            .Build()
            .GetConnectionString("LorriVio");

        /// <summary>
        /// No options are passed in from outside, so this is the only place where the provider and
        /// the connection are chosen, for every instance.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            => optionsBuilder.UseNpgsql(ConnectionString);

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<RndtSp>(entity =>
            {
                entity.ToTable("RNDT_SP", "FRITOMES3_DEV");

                // Composite key: the same SP may appear once per version, e.g. SP 10 with
                // SP_VERSION 1 and SP 10 with SP_VERSION 2 are two distinct rows.
                entity.HasKey(e => new { e.SP, e.SP_VERSION });

                // Column types are given as literal text and handed to the provider exactly as
                // written.
                entity.Property(e => e.SP).HasColumnName("SP").HasColumnType("NUMBER");

                entity.Property(e => e.SP_VERSION).HasColumnName("SP_VERSION").HasColumnType("NUMBER");

                entity.Property(e => e.DESCRIPTION)
                    .IsRequired()
                    .HasColumnName("DESCRIPTION")
                    .HasColumnType("NVARCHAR2(50)");

                entity.Property(e => e.SS)
                    .HasColumnName("SS")
                    .HasColumnType("NUMBER");

                // Marked required even though the model property is char?; the repository always
                // sets this property and ACTIVE to '1'.
                entity.Property(e => e.ALLOW_MODIFY)
                    .IsRequired()
                    .HasColumnName("ALLOW_MODIFY")
                    .HasColumnType("CHAR");

                entity.Property(e => e.ACTIVE)
                    .IsRequired()
                    .HasColumnName("ACTIVE")
                    .HasColumnType("CHAR");

                // LAST_COMMENT is described by a 500-character maximum length and a non-Unicode
                // flag instead of an explicit column type.
                entity.Property(e => e.LAST_COMMENT)
                    .HasColumnName("LAST_COMMENT")
                    .HasMaxLength(500)
                    .IsUnicode(false);
            });

            modelBuilder.Entity<RndtSpIc>(entity =>
            {
                entity.ToTable("RNDT_SP_IC", "FRITOMES3_DEV");

                // The key (SP, SP_VERSION, IC, ICNODE) begins with the header key, so these rows
                // group under one specification version.
                entity.HasKey(e => new { e.SP, e.SP_VERSION, e.IC, e.ICNODE });

                // SP gets no explicit mapping in this entity, so EF maps it by convention to a
                // column named after the property.
                entity.Property(e => e.SP_VERSION)
                    .HasColumnName("SP_VERSION")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.IC)
                    .HasColumnName("IC")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.IC_SHORT_DESC)
                    .IsRequired()
                    .HasColumnName("IC_SHORT_DESC")
                    .HasColumnType("NVARCHAR2(50)");

                entity.Property(e => e.ICNODE)
                    .HasColumnName("ICNODE")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.IP_VERSION)
                    .HasColumnName("IP_VERSION")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.SS)
                    .HasColumnName("SS")
                    .HasColumnType("NUMBER");
            });

            modelBuilder.Entity<RndtSpIi>(entity =>
            {
                entity.ToTable("RNDT_SP_II", "FRITOMES3_DEV");

                // Six-part key: the four columns of the parent row's key plus II and IINODE.
                entity.HasKey(e => new { e.SP, e.SP_VERSION, e.IC, e.ICNODE, e.II, e.IINODE });

                entity.Property(e => e.SP_VERSION)
                    .HasColumnName("SP_VERSION")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.IC)
                    .HasColumnName("IC")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.ICNODE)
                    .HasColumnName("ICNODE")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.II)
                    .HasColumnName("II")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.II_SHORT_DESC)
                    .HasColumnName("II_SHORT_DESC")
                    .HasColumnType("NVARCHAR2(50)");

                entity.Property(e => e.IINODE)
                    .HasColumnName("IINODE")
                    .HasColumnType("NUMBER");

                // HasMaxLength(50) only describes the column; EF Core does not by itself truncate
                // or reject longer values when saving.
                entity.Property(e => e.IIVALUE)
                    .HasColumnName("IIVALUE")
                    .HasMaxLength(50);

                entity.Property(e => e.IE_VERSION)
                    .HasColumnName("IE_VERSION")
                    .HasColumnType("NUMBER");

                entity.Property(e => e.SS)
                    .HasColumnName("SS")
                    .HasColumnType("NUMBER");
            });
        }
    }
}
