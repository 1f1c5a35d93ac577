// Stand-in for SQL Server, which is not on these machines: NewsMngExtendDbContext's options on a SQLite
// connection string, with a migrations SQL generator that drops the sizes SQLite can't parse ("nvarchar(max)").
using System;
using GALREVAN.NewsMng.ExtendDb;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

namespace SqlServerStandIn
{
	public static class StandInOptions
	{
		/// <summary>
		/// Uses SQLite in place of SQL Server; SQLite treats the column types as names only,
		/// without SQL Server's checks.
		/// </summary>
		public static DbContextOptions<NewsMngExtendDbContext> Create(string connectionString) =>
			new DbContextOptionsBuilder<NewsMngExtendDbContext>()
				.UseSqlite(connectionString)
				.ReplaceService<IMigrationsSqlGenerator, SizelessSqliteMigrationsSqlGenerator>()
				.Options;
	}

	public class SizelessSqliteMigrationsSqlGenerator : SqliteMigrationsSqlGenerator
	{
		public SizelessSqliteMigrationsSqlGenerator(MigrationsSqlGeneratorDependencies dependencies, IRelationalAnnotationProvider migrationsAnnotations)
			: base(dependencies, migrationsAnnotations)
		{
		}

		protected override void ColumnDefinition(string schema, string table, string name, ColumnOperation operation, IModel model, MigrationCommandListBuilder builder)
		{
			operation.ColumnType = operation.ColumnType?.Replace("(max)", "", StringComparison.OrdinalIgnoreCase);
			base.ColumnDefinition(schema, table, name, operation, model, builder);
		}
	}
}
