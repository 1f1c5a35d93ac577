/*
 * Entity Framework Core context that exposes three ETL article report tables and sets their keys,
 * indexes and date conversions when the model is built. OnModelCreating runs the base
 * configuration first and then passes each entity type to its own private configure method. Only
 * the statistics entity gets an explicit key, so the other two fall back to EF Core's key
 * conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using GALREVAN.Framework.DB.EntityConverters;
using GALREVAN.NewsMng.ExtendEntities;
using GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity;

namespace GALREVAN.NewsMng.ExtendDb
{
	public class NewsMngExtendDbContext : DbContext
	{
		public NewsMngExtendDbContext(DbContextOptions<NewsMngExtendDbContext> options)
			: base(options)
		{

		}

		public DbSet<ETLArticleReportByWorkflowState> ETLArticleReportByWorkflowState { get; set; }
		public DbSet<ETLArticleStatisticcs> ETLArticleStatisticcs { get; set; }
		public DbSet<ETLArticleStatisticByPublishStartDate> ETLArticleStatisticByPublishStartDates { get; set; }

		protected override void OnModelCreating(ModelBuilder modelBuilder)
		{
			base.OnModelCreating(modelBuilder);

			modelBuilder.Entity<ETLArticleReportByWorkflowState>(ConfigureETLArticleReport);
			modelBuilder.Entity<ETLArticleStatisticByPublishStartDate>(ConfigureETLArticleStatisticByPublishStartDates);
			modelBuilder.Entity<ETLArticleStatisticcs>(ConfigureETLArticleStatisticcs);
		}

		private void ConfigureETLArticleStatisticcs(EntityTypeBuilder<ETLArticleStatisticcs> builder)
		{
			builder.HasIndex(p => p.ApplicationId);
			// The composite key allows one row per month, year, application and category, so
			// inserting a duplicate of all four values fails. The key's index leads with Month,
			// which is why ApplicationId also gets its own index.
			builder.HasKey(p => new { p.Month, p.Year, p.ApplicationId, p.CategoryId });
		}

		private void ConfigureETLArticleReport(EntityTypeBuilder<ETLArticleReportByWorkflowState> builder)
		{
			builder.HasIndex(b => b.ApplicationId);
			// Both audit dates pass through the shared EntityConverter conversion in both
			// directions, between the entity and the database.
			builder.Property(r => r.CreatedOnDate).HasConversion(EntityConverter.DateTimeConversionToUtcKind);
			builder.Property(r => r.LastModifiedOnDate).HasConversion(EntityConverter.DateTimeConversionToUtcKind);
		}

		private void ConfigureETLArticleStatisticByPublishStartDates(
			EntityTypeBuilder<ETLArticleStatisticByPublishStartDate> builder)
		{
			// This is configured the same way as the workflow-state report: an ApplicationId index
			// plus the same two date conversions.
			builder.HasIndex(b => b.ApplicationId);
			builder.Property(r => r.CreatedOnDate).HasConversion(EntityConverter.DateTimeConversionToUtcKind);
			builder.Property(r => r.LastModifiedOnDate).HasConversion(EntityConverter.DateTimeConversionToUtcKind);
		}
	}
}
