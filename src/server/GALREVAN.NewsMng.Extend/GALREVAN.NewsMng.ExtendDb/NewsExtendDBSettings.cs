/*
 * Subclasses DBSettings with only an empty constructor and adds no settings of its own.
 */
using GALREVAN.Framework.Common.Configs;

namespace GALREVAN.NewsMng.ExtendDb
{
	public class NewsExtendDBSettings : DBSettings
	{
		public NewsExtendDBSettings()
		{
		}
	}
}
