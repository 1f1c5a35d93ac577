/*
 * Builds the first schema of the database: Up creates the three ETL tables, each with a non-unique
 * index on ApplicationId, and Down drops them again. BuildTargetModel describes the entity model
 * as it stands once this migration is applied, and EF Core's migrator takes it as this step's
 * target model when it turns Up's operations into SQL. The Migration attribute's ID is the one
 * passed to IMigrator.Migrate to roll a database back to just these tables; rolling back further,
 * to "0", runs Down.
 */
namespace GALREVAN.NewsMng.ExtendDb.Migrations
{
    using System;

    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore;

    using GALREVAN.NewsMng.ExtendEntities;
    using GALREVAN.NewsMng.ExtendDb;

    // Creates the three tables that the later migrations add columns to.
    [DbContext(typeof(NewsMngExtendDbContext))]
    [Migration("20240102000000_CreateETLTables")]
    public class CreateETLTables : Migration
    {
        /// <summary>
        /// Each table is created before its index, since CreateIndex refers to the table by name;
        /// the three tables share no foreign keys, so their own order does not matter.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Value-type properties become NOT NULL columns, while nullable ones (Guid?,
            // DateTime?, int?) and strings become NULL columns, so an unset PublishStartDate or
            // MainCategoryId is stored as the type's default rather than rejected. The entity's
            // AuthorId gets no column here; that column appears only once all migrations are
            // applied, as the tests check.
            migrationBuilder.CreateTable(
                name: "ETLArticleStatisticByPublishStartDates",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ApplicationId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AuthorName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AuthorPseudonym = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedByUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOnDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LastModifiedByUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    LastModifiedOnDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MainCategoryId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    MainCategoryName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PageViews = table.Column<int>(type: "int", nullable: true),
                    PublishStartDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    StorylineName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    StorylineType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WorkflowState = table.Column<string>(type: "nvarchar(max)", nullable: true),
                },
                constraints: table =>
                {
                    // Id has no database default; per the target model below it is filled by EF
                    // Core on Add, so an entity added with an empty Id still gets a new Guid.
                    table.PrimaryKey("PK_ETLArticleStatisticByPublishStartDates", x => x.Id);
                });

            // The index is non-unique: many rows may share one ApplicationId, and the index serves
            // lookups by application.
            migrationBuilder.CreateIndex(name: "IX_ETLArticleStatisticByPublishStartDates_ApplicationId", table: "ETLArticleStatisticByPublishStartDates", column: "ApplicationId");

            // Here Id is generated neither by EF Core nor by the database, so every caller must
            // set it; two rows added with Id left as Guid.Empty collide on the primary key. The
            // counter columns are NOT NULL floats, so an unset counter is stored as 0, and
            // FromDate and ToDate are plain text columns, not dates, so nothing checks their
            // format.
            migrationBuilder.CreateTable(
                name: "ETLArticleReportByWorkflowState",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ApplicationId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ArticleType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AuthorId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    AuthorName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AuthorPseudonym = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BiGoXuatBan = table.Column<double>(type: "float", nullable: false),
                    BiTraLai = table.Column<double>(type: "float", nullable: false),
                    CategoryId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CategoryName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ChoBTVbienTap = table.Column<double>(type: "float", nullable: false),
                    ChoPTBTduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTBTduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTPPPVduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTPPTKTSduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTPPTKTSphanCongBienTap = table.Column<double>(type: "float", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    CreatedOnDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DangSoanThao = table.Column<double>(type: "float", nullable: false),
                    DaxuatBan = table.Column<double>(type: "float", nullable: false),
                    FromDate = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LastModifiedByUserId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    LastModifiedOnDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ToDate = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TotalAmount = table.Column<double>(type: "float", nullable: false),
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ETLArticleReportByWorkflowState", x => x.Id);
                });

            migrationBuilder.CreateIndex(name: "IX_ETLArticleReportByWorkflowState_ApplicationId", table: "ETLArticleReportByWorkflowState", column: "ApplicationId");

            // There is no Id column: a row is identified by its month, year, application and
            // category, and nothing in the schema limits Month or Year to a range.
            migrationBuilder.CreateTable(
                name: "ETLArticleStatisticcs",
                columns: table => new
                {
                    Month = table.Column<int>(type: "int", nullable: false),
                    Year = table.Column<int>(type: "int", nullable: false),
                    ApplicationId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ArticleType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BiGoXuatBan = table.Column<double>(type: "float", nullable: false),
                    BiTraLai = table.Column<double>(type: "float", nullable: false),
                    CategoryId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    CategoryName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ChoBTVbienTap = table.Column<double>(type: "float", nullable: false),
                    ChoPTBTduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTBTduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTPPPVduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTPPTKTSduyet = table.Column<double>(type: "float", nullable: false),
                    ChoTPPTKTSphanCongBienTap = table.Column<double>(type: "float", nullable: false),
                    DangSoanThao = table.Column<double>(type: "float", nullable: false),
                    DaxuatBan = table.Column<double>(type: "float", nullable: false),
                },
                constraints: table =>
                {
                    // The composite key is in this order: adding (1, 2024, empty, empty) twice
                    // fails on the second insert, while changing any one of the four values, for
                    // instance Month to 2, gives a new row.
                    table.PrimaryKey("PK_ETLArticleStatisticcs", x => new { x.Month, x.Year, x.ApplicationId, x.CategoryId });
                });

            // The key's index leads with Month, so lookups by ApplicationId alone use this
            // separate index instead.
            migrationBuilder.CreateIndex(name: "IX_ETLArticleStatisticcs_ApplicationId", table: "ETLArticleStatisticcs", column: "ApplicationId");
        }

        /// <summary>
        /// Down undoes all of Up and deletes every row in the three tables; indexes go with their
        /// tables, so none is dropped on its own.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "ETLArticleStatisticByPublishStartDates");
            migrationBuilder.DropTable(name: "ETLArticleReportByWorkflowState");
            migrationBuilder.DropTable(name: "ETLArticleStatisticcs");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // These are model-level annotations for a SQL Server model: 128 is the longest
            // identifier that provider accepts.
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.14")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // This sets identity columns as the model's default SQL Server value-generation
            // strategy; none of the columns created in Up is an identity column.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Entities are named by full type name as strings, so this snapshot is built without
            // referring to the entity classes.
            modelBuilder.Entity("GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticByPublishStartDate", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key makes EF Core create the Guid on the
                    // client when the entity is added with Id empty; the
                    // StatisticByPublishStartDates test relies on this.
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("ApplicationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("AuthorName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AuthorPseudonym")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.Guid?>("CreatedByUserId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.DateTime?>("CreatedOnDate")
                        .HasColumnType("datetime2");

                    b.Property<System.Guid?>("LastModifiedByUserId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.DateTime?>("LastModifiedOnDate")
                        .HasColumnType("datetime2");

                    b.Property<System.Guid>("MainCategoryId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("MainCategoryName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // PageViews is nullable, so a missing count stays null rather than becoming 0.
                    b.Property<int?>("PageViews")
                        .HasColumnType("int");

                    // PublishStartDate is a required DateTime, while CreatedOnDate and
                    // LastModifiedOnDate above are nullable.
                    b.Property<System.DateTime>("PublishStartDate")
                        .HasColumnType("datetime2");

                    b.Property<string>("StorylineName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("StorylineType")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("WorkflowState")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    // These ToTable names match the tables created in Up; a differing name would
                    // map the entity to a table that does not exist.
                    b.ToTable("ETLArticleStatisticByPublishStartDates");
                });

            modelBuilder.Entity("GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity.ETLArticleReportByWorkflowState", b =>
                {
                    // Unlike the entity above, this Id carries no ValueGeneratedOnAdd, which
                    // matches the DatabaseGenerated(None) attribute on the class.
                    b.Property<System.Guid>("Id")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("ApplicationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ArticleType")
                        .HasColumnType("nvarchar(max)");

                    // AuthorId is a nullable Guid in this table but a string in
                    // ETLArticleStatisticByPublishStartDate.
                    b.Property<System.Guid?>("AuthorId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("AuthorName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AuthorPseudonym")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("BiGoXuatBan")
                        .HasColumnType("float");

                    b.Property<double>("BiTraLai")
                        .HasColumnType("float");

                    // CategoryId may be null here, whereas in ETLArticleStatisticcs it is part of
                    // the key and required.
                    b.Property<System.Guid?>("CategoryId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("CategoryName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("ChoBTVbienTap")
                        .HasColumnType("float");

                    b.Property<double>("ChoPTBTduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTBTduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTPPPVduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTPPTKTSduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTPPTKTSphanCongBienTap")
                        .HasColumnType("float");

                    b.Property<System.Guid?>("CreatedByUserId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.DateTime?>("CreatedOnDate")
                        .HasColumnType("datetime2");

                    b.Property<double>("DangSoanThao")
                        .HasColumnType("float");

                    b.Property<double>("DaxuatBan")
                        .HasColumnType("float");

                    // FromDate and ToDate are strings, so any date text is stored as given.
                    b.Property<string>("FromDate")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.Guid?>("LastModifiedByUserId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.DateTime?>("LastModifiedOnDate")
                        .HasColumnType("datetime2");

                    b.Property<string>("ToDate")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("TotalAmount")
                        .HasColumnType("float");

                    // The key is Id alone, and ApplicationId again gets a plain index.
                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ETLArticleReportByWorkflowState");
                });

            modelBuilder.Entity("GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity.ETLArticleStatisticcs", b =>
                {
                    b.Property<int>("Month")
                        .HasColumnType("int");

                    b.Property<int>("Year")
                        .HasColumnType("int");

                    b.Property<System.Guid>("ApplicationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ArticleType")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("BiGoXuatBan")
                        .HasColumnType("float");

                    b.Property<double>("BiTraLai")
                        .HasColumnType("float");

                    b.Property<System.Guid>("CategoryId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("CategoryName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<double>("ChoBTVbienTap")
                        .HasColumnType("float");

                    b.Property<double>("ChoPTBTduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTBTduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTPPPVduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTPPTKTSduyet")
                        .HasColumnType("float");

                    b.Property<double>("ChoTPPTKTSphanCongBienTap")
                        .HasColumnType("float");

                    b.Property<double>("DangSoanThao")
                        .HasColumnType("float");

                    b.Property<double>("DaxuatBan")
                        .HasColumnType("float");

                    // This matches the key and column order of the PrimaryKey call in Up.
                    b.HasKey("Month", "Year", "ApplicationId", "CategoryId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ETLArticleStatisticcs");
                });
        }
    }
}
