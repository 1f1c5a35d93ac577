/*
 * Exercises NewsMngExtendDbContext against a SQLite file in a temporary folder that each test
 * instance owns, so tests share no data. NewContext opens a new context on that file through
 * StandInOptions.Create, and Migrated also applies every migration first. Most tests write with
 * one context and read with another, so what they check is what came back from the file rather
 * than tracked objects. Dispose clears SQLite's connection pools before deleting the folder, since
 * a pooled connection can keep the file open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALREVAN.NewsMng.ExtendEntities;
using GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using SqlServerStandIn;
using Xunit;

namespace GALREVAN.NewsMng.ExtendDb.Tests
{
	public class NewsMngExtendDbContextTests : IDisposable
	{
		private readonly string folder = Directory.CreateTempSubdirectory().FullName;

		private NewsMngExtendDbContext NewContext() =>
			new NewsMngExtendDbContext(StandInOptions.Create($"Data Source={Path.Combine(folder, "extend.db")}"));

		private NewsMngExtendDbContext Migrated()
		{
			var db = NewContext();
			db.Database.Migrate();
			return db;
		}

		private static List<string> Columns(NewsMngExtendDbContext db, string table)
		{
			var connection = db.Database.GetDbConnection();
			connection.Open();
			using var command = connection.CreateCommand();
			command.CommandText = $"SELECT name FROM pragma_table_info('{table}')";
			using var reader = command.ExecuteReader();
			var names = new List<string>();
			while (reader.Read())
				names.Add(reader.GetString(0));
			return names;
		}

		public void Dispose()
		{
			SqliteConnection.ClearAllPools();
			Directory.Delete(folder, true);
		}

		[Fact]
		public void Migrate_CreatesTheThreeTablesWithTheAddedColumns()
		{
			using var db = Migrated();
			Assert.Equal(3, db.Database.GetAppliedMigrations().Count());
			// The columns checked are ones absent after a rollback to CreateETLTables, so their
			// presence shows the whole migration chain ran.
			Assert.Contains("StorylineTypeId", Columns(db, "ETLArticleReportByWorkflowState"));
			Assert.Contains("AuthorId", Columns(db, "ETLArticleStatisticByPublishStartDates"));
			Assert.Contains("ChoTPPTKTSphanCongBienTap", Columns(db, "ETLArticleStatisticcs"));
		}

		[Fact]
		public void MigrateBack_DropsTheAddedColumnsAndKeepsTheRows_ThenAllTables()
		{
			using (var db = Migrated())
			{
				db.Add(new ETLArticleReportByWorkflowState { Id = Guid.NewGuid(), StorylineTypeId = Guid.NewGuid() });
				db.Add(new ETLArticleStatisticByPublishStartDate { AuthorId = "author-1" });
				db.SaveChanges();
			}
			using (var db = NewContext())
			{
				var migrator = db.GetService<IMigrator>();
				// Rolling back to CreateETLTables drops the added columns, while the counts below
				// show that each table keeps its row.
				migrator.Migrate("20240102000000_CreateETLTables");
				Assert.DoesNotContain("StorylineTypeId", Columns(db, "ETLArticleReportByWorkflowState"));
				Assert.DoesNotContain("AuthorId", Columns(db, "ETLArticleStatisticByPublishStartDates"));
				Assert.Equal(1, db.ETLArticleReportByWorkflowState.Count());
				Assert.Equal(1, db.ETLArticleStatisticByPublishStartDates.Count());

				migrator.Migrate("0");
				Assert.Empty(Columns(db, "ETLArticleReportByWorkflowState"));
				Assert.Empty(Columns(db, "ETLArticleStatisticcs"));
			}
		}

		[Fact]
		public void ReportByWorkflowState_IsReadBackWithUtcDates()
		{
			// A Local time is written and read back as UTC: on a machine at UTC+7, 10:17:37 local
			// comes back as 03:17:37 with DateTimeKind.Utc.
			var created = new DateTime(2024, 1, 3, 10, 17, 37, DateTimeKind.Local);
			var id = Guid.NewGuid();
			using (var db = Migrated())
			{
				db.Add(new ETLArticleReportByWorkflowState { Id = id, CreatedOnDate = created, LastModifiedOnDate = created.AddDays(1), DaxuatBan = 2.5 });
				db.SaveChanges();
			}
			using (var db = NewContext())
			{
				var row = db.ETLArticleReportByWorkflowState.Single();
				Assert.Equal(id, row.Id);
				Assert.Equal(2.5, row.DaxuatBan);
				Assert.Equal(DateTimeKind.Utc, row.CreatedOnDate.Value.Kind);
				Assert.Equal(created.ToUniversalTime(), row.CreatedOnDate);
				Assert.Equal(DateTimeKind.Utc, row.LastModifiedOnDate.Value.Kind);
				Assert.Equal(created.AddDays(1).ToUniversalTime(), row.LastModifiedOnDate);
			}
		}

		[Fact]
		public void Statisticcs_HoldsOneRowPerMonthYearApplicationAndCategory()
		{
			using (var db = Migrated())
			{
				// ApplicationId and CategoryId are left at Guid.Empty, so the same (1, 2024) row
				// in a new context breaks the composite key; each of the next three rows differs
				// in one key part, giving 1 + 3 = 4 rows.
				db.Add(new ETLArticleStatisticcs { Month = 1, Year = 2024 });
				db.SaveChanges();
			}
			using (var db = NewContext())
			{
				db.Add(new ETLArticleStatisticcs { Month = 1, Year = 2024 });
				Assert.Throws<DbUpdateException>(() => db.SaveChanges());
			}
			using (var db = NewContext())
			{
				db.Add(new ETLArticleStatisticcs { Month = 2, Year = 2024 });
				db.Add(new ETLArticleStatisticcs { Month = 1, Year = 2024, ApplicationId = Guid.NewGuid() });
				db.Add(new ETLArticleStatisticcs { Month = 1, Year = 2024, CategoryId = Guid.NewGuid() });
				db.SaveChanges();
				Assert.Equal(4, db.ETLArticleStatisticcs.Count());
			}
		}

		[Fact]
		public void StatisticByPublishStartDates_IsReadBackWithAuthorIdAsText()
		{
			var published = new DateTime(2024, 1, 4, 4, 31, 8);
			using (var db = Migrated())
			{
				db.Add(new ETLArticleStatisticByPublishStartDate { AuthorId = "author-1", PublishStartDate = published, CreatedOnDate = published, PageViews = 7 });
				db.SaveChanges();
			}
			using (var db = NewContext())
			{
				var row = db.ETLArticleStatisticByPublishStartDates.Single();
				// Id was never set, so a non-empty Id read back shows that EF Core generated it.
				Assert.NotEqual(Guid.Empty, row.Id);
				Assert.Equal("author-1", row.AuthorId);
				Assert.Equal(published, row.PublishStartDate);
				Assert.Equal(7, row.PageViews);
				Assert.Equal(DateTimeKind.Utc, row.CreatedOnDate.Value.Kind);
			}
		}

		[Fact]
		public void SqlServerScript_AddsStorylineTypeIdAndAuthorId()
		{
			// Uses the SQL Server provider only to turn every migration into a script, then checks
			// the SQL Server column types of the two added columns.
			var options = new DbContextOptionsBuilder<NewsMngExtendDbContext>().UseSqlServer("Server=localhost;Database=ExtendDb").Options;
			using var db = new NewsMngExtendDbContext(options);
			var script = db.GetService<IMigrator>().GenerateScript();
			Assert.Contains("ALTER TABLE [ETLArticleReportByWorkflowState] ADD [StorylineTypeId] uniqueidentifier NULL", script);
			Assert.Contains("ALTER TABLE [ETLArticleStatisticByPublishStartDates] ADD [AuthorId] nvarchar(max) NULL", script);
		}
	}
}
