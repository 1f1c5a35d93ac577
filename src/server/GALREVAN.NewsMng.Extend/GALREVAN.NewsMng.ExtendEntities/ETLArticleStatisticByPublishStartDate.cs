/*
 * Holds one row of the ETLArticleStatisticByPublishStartDates table. EF Core gives Id a new Guid
 * when it is left empty on Add. AuthorId is text here, and CreateETLTables gives the table no
 * AuthorId column; one exists only once every migration is applied.
 */
using System;

namespace GALREVAN.NewsMng.ExtendEntities
{
	public class ETLArticleStatisticByPublishStartDate
	{
		public Guid Id { get; set; }
		public Guid ApplicationId { get; set; }
		public string AuthorId { get; set; }
		public string AuthorName { get; set; }
		public string AuthorPseudonym { get; set; }
		public Guid? CreatedByUserId { get; set; }
		public DateTime? CreatedOnDate { get; set; }
		public Guid? LastModifiedByUserId { get; set; }
		public DateTime? LastModifiedOnDate { get; set; }
		public Guid MainCategoryId { get; set; }
		public string MainCategoryName { get; set; }
		public string Name { get; set; }
		public int? PageViews { get; set; }
		public DateTime PublishStartDate { get; set; }
		public string StorylineName { get; set; }
		public string StorylineType { get; set; }
		public string WorkflowState { get; set; }
	}
}
