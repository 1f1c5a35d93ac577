// Stand-in for GALREVAN.Framework.Common.Configs.DBSettings of the maker's framework, which is not served.
namespace GALREVAN.Framework.Common.Configs
{
	public class DBSettings
	{
		public string ConnectionString { get; set; }
	}
}
