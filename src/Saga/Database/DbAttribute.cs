using System;

namespace Saga.Database {
	/// <summary>
	/// Names the JSON key a DbBase property is read from and written to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DbAttribute : Attribute {
		public readonly string key;

		public DbAttribute(string key) {
			this.key = key;
		}
	}
}
