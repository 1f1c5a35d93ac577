// Stand-in for GALREVAN.Framework.DB.EntityConverters.EntityConverter of the maker's framework, which is not served.
using System;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace GALREVAN.Framework.DB.EntityConverters
{
	public static class EntityConverter
	{
		// Stores a date as UTC and reads it back with DateTimeKind.Utc.
		public static readonly ValueConverter<DateTime, DateTime> DateTimeConversionToUtcKind = new(
			v => v.ToUniversalTime(),
			v => DateTime.SpecifyKind(v, DateTimeKind.Utc));
	}
}
