// Starts the ExtendDb library as the back end does: migrates the database, loads ETL rows and prints them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GALREVAN.NewsMng.ExtendDb;
using GALREVAN.NewsMng.ExtendEntities;
using GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using SqlServerStandIn;

// With no arguments the program prints the usage and exits with code 2; a second argument other
// than --migrate is read as the path of a JSON file of rows.
if (args.Length == 0)
{
	Console.Error.WriteLine("usage: \"<connection string>\" [rows.json | --migrate <migration ID>]");
	return 2;
}
var settings = new NewsExtendDBSettings { ConnectionString = args[0] };
// Each call makes a new context on the same connection string through StandInOptions.Create, which
// puts it on SQLite.
NewsMngExtendDbContext NewContext() => new(StandInOptions.Create(settings.ConnectionString));

using (var db = NewContext())
{
	// Migrate mode needs all three arguments and moves the database to the given migration ID, up
	// or down; otherwise every pending migration is applied. Either way the applied IDs are
	// printed, and migrate mode then stops with code 0.
	var migrate = args.Length > 2 && args[1] == "--migrate";
	if (migrate)
		db.GetService<IMigrator>().Migrate(args[2]);
	else
		db.Database.Migrate();
	foreach (var id in db.Database.GetAppliedMigrations())
		Console.WriteLine(id);
	if (migrate)
		return 0;

	if (args.Length > 1)
	{
		var rows = JsonSerializer.Deserialize<Rows>(File.ReadAllText(args[1]));
		db.ETLArticleReportByWorkflowState.AddRange(rows.ETLArticleReportByWorkflowState ?? new());
		db.ETLArticleStatisticcs.AddRange(rows.ETLArticleStatisticcs ?? new());
		db.ETLArticleStatisticByPublishStartDates.AddRange(rows.ETLArticleStatisticByPublishStartDates ?? new());
		try
		{
			db.SaveChanges();
		}
		catch (DbUpdateException e)
		{
			Console.Error.WriteLine(e.InnerException?.Message ?? e.Message);
			return 1;
		}
	}
}

// A fresh context reads the rows, so the printed values are those read back from the database
// rather than the objects just added.
using (var db = NewContext())
{
	var read = new Rows(db.ETLArticleReportByWorkflowState.ToList(), db.ETLArticleStatisticcs.ToList(), db.ETLArticleStatisticByPublishStartDates.ToList());
	Console.WriteLine(JsonSerializer.Serialize(read, new JsonSerializerOptions { WriteIndented = true }));
}
return 0;

// One array per DbSet, named as the DbSets; an array left out adds nothing.
record Rows(
	List<ETLArticleReportByWorkflowState> ETLArticleReportByWorkflowState,
	List<ETLArticleStatisticcs> ETLArticleStatisticcs,
	List<ETLArticleStatisticByPublishStartDate> ETLArticleStatisticByPublishStartDates);
