/*
 * Holds one row of the ETLArticleStatisticcs table, which has no Id: the model keys it on Month,
 * Year, ApplicationId and CategoryId, so saving a second row with the same four values throws
 * DbUpdateException.
 */
using System;

namespace GALREVAN.NewsMng.ExtendEntities.ETLArticleStatisticcsEntity
{
	public class ETLArticleStatisticcs
	{
		public int Month { get; set; }
		public int Year { get; set; }
		public Guid ApplicationId { get; set; }
		public string ArticleType { get; set; }
		public double BiGoXuatBan { get; set; }
		public double BiTraLai { get; set; }
		public Guid CategoryId { get; set; }
		public string CategoryName { get; set; }
		public double ChoBTVbienTap { get; set; }
		public double ChoPTBTduyet { get; set; }
		public double ChoTBTduyet { get; set; }
		public double ChoTPPPVduyet { get; set; }
		public double ChoTPPTKTSduyet { get; set; }
		public double ChoTPPTKTSphanCongBienTap { get; set; }
		public double DangSoanThao { get; set; }
		public double DaxuatBan { get; set; }
	}
}
