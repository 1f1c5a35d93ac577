/*
 * Adds a nullable AuthorId text column to the ETLArticleStatisticByPublishStartDates table and
 * stores the model snapshot of the extend database context after that change. Its id sorts after
 * the StorylineTypeId migration, so EF Core applies it second and rolls it back first. Up and Down
 * are inverses over that single column, while BuildTargetModel repeats the whole model, including
 * the StorylineTypeId column from the earlier step, because each snapshot is cumulative. The
 * migration tools read the snapshot when diffing for the next change; it is not executed against
 * the database.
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
    using GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity;

    /// <summary>
    /// The first attribute binds this migration to NewsMngExtendDbContext; the id in the second is
    /// what the history table records once Up succeeds.
    /// </summary>
    [DbContext(typeof(NewsMngExtendDbContext))]
    [Migration("20240104043108_UpdateTableETLArticleStatisticByPublishStartDate")]
    public class UpdateTableETLArticleStatisticByPublishStartDate : Migration
    {
        /// <summary>
        /// AuthorId is added as nvarchar(max) while the report table keeps its AuthorId as
        /// uniqueidentifier, so matching authors across the two tables needs a conversion. Nullable
        /// lets existing rows take NULL without a default, and as nvarchar(max) the column cannot
        /// be a key column of a SQL Server index.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(name: "AuthorId", table: "ETLArticleStatisticByPublishStartDates", type: "nvarchar(max)", nullable: true);
        }

        /// <summary>
        /// Dropping the column discards every stored AuthorId; Down must name the plural table
        /// exactly as Up does or the drop fails.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "AuthorId", table: "ETLArticleStatisticByPublishStartDates");
        }

        /// <summary>
        /// Matches the earlier snapshot except for the AuthorId property, whose type and
        /// nullability must agree with Up.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.14")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Only an entity with a single integer key column would pick up IDENTITY from this,
            // and none of the entities below has one.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticByPublishStartDate", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("ApplicationId")
                        .HasColumnType("uniqueidentifier");

                    // string maps to a nullable nvarchar(max), matching nullable: true in Up.
                    b.Property<string>("AuthorId")
                        .HasColumnType("nvarchar(max)");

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

                    // MainCategoryId and PublishStartDate are non-nullable value types, so every
                    // row must carry both; apart from Id and ApplicationId the other columns of
                    // this entity accept NULL.
                    b.Property<System.Guid>("MainCategoryId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("MainCategoryName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("PageViews")
                        .HasColumnType("int");

                    b.Property<System.DateTime>("PublishStartDate")
                        .HasColumnType("datetime2");

                    b.Property<string>("StorylineName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("StorylineType")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("WorkflowState")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Id");

                    // The non-unique ApplicationId index lets queries scoped to one application
                    // avoid scanning the whole table.
                    b.HasIndex("ApplicationId");

                    b.ToTable("ETLArticleStatisticByPublishStartDates");
                });

            modelBuilder.Entity("GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity.ETLArticleReportByWorkflowState", b =>
                {
                    // Id has no generated value in this entity, so callers must assign it before
                    // inserting.
                    b.Property<System.Guid>("Id")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.Guid>("ApplicationId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ArticleType")
                        .HasColumnType("nvarchar(max)");

                    // A uniqueidentifier here, against the text AuthorId of the publish-date
                    // table.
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

                    // FromDate and ToDate are text columns, so range filters on them in SQL
                    // compare strings rather than dates.
                    b.Property<string>("FromDate")
                        .HasColumnType("nvarchar(max)");

                    b.Property<System.Guid?>("LastModifiedByUserId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<System.DateTime?>("LastModifiedOnDate")
                        .HasColumnType("datetime2");

                    // Carried over from the previous migration; leaving it out of the snapshot
                    // would make the next diff treat the column as still to be added.
                    b.Property<System.Guid?>("StorylineTypeId")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ToDate")
                        .HasColumnType("nvarchar(max)");

                    // TotalAmount is a required float like the per-state columns; nothing in the
                    // schema ties it to their sum.
                    b.Property<double>("TotalAmount")
                        .HasColumnType("float");

                    b.HasKey("Id");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ETLArticleReportByWorkflowState");
                });

            modelBuilder.Entity("GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity.ETLArticleStatisticcs", b =>
                {
                    // Month and Year are plain int columns without IDENTITY, since they belong to
                    // the composite key and take caller-supplied values.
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

                    // With Month and Year leading the key, lookups by period use the key itself,
                    // while the separate ApplicationId index below covers filters by application.
                    b.HasKey("Month", "Year", "ApplicationId", "CategoryId");

                    b.HasIndex("ApplicationId");

                    b.ToTable("ETLArticleStatisticcs");
                });
        }
    }
}
