/*
 * Holds one row of the ETLArticleReportByWorkflowState table. The double counters default to 0 and
 * are stored as NOT NULL floats, FromDate and ToDate stay text, and StorylineTypeId has no column
 * until the migrations after CreateETLTables run. The tests read both dates back with
 * DateTimeKind.Utc.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity
{
	public class ETLArticleReportByWorkflowState
	{
		/// <summary>
		/// Neither EF Core nor the database generates this value: the caller sets Id, and two rows
		/// with Id left at Guid.Empty break the primary key.
		/// </summary>
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		public Guid Id { get; set; }
		public Guid ApplicationId { get; set; }
		public string ArticleType { get; set; }
		public Guid? AuthorId { get; set; }
		public string AuthorName { get; set; }
		public string AuthorPseudonym { get; set; }
		public double BiGoXuatBan { get; set; }
		public double BiTraLai { get; set; }
		public Guid? CategoryId { get; set; }
		public string CategoryName { get; set; }
		public double ChoBTVbienTap { get; set; }
		public double ChoPTBTduyet { get; set; }
		public double ChoTBTduyet { get; set; }
		public double ChoTPPPVduyet { get; set; }
		public double ChoTPPTKTSduyet { get; set; }
		public double ChoTPPTKTSphanCongBienTap { get; set; }
		public Guid? CreatedByUserId { get; set; }
		public DateTime? CreatedOnDate { get; set; }
		public double DangSoanThao { get; set; }
		public double DaxuatBan { get; set; }
		public string FromDate { get; set; }
		public Guid? LastModifiedByUserId { get; set; }
		public DateTime? LastModifiedOnDate { get; set; }
		public Guid? StorylineTypeId { get; set; }
		public string ToDate { get; set; }
		public double TotalAmount { get; set; }
	}
}
