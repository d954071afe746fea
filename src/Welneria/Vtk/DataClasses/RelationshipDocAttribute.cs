using System;

namespace Welneria.Vtk.DataClasses
{
	/// <summary>
	/// The version of the data classes generator, as the generated documentation attributes name it.
	/// </summary>
	public sealed class GeneratorVersion
	{
		/// <summary>
		/// Version is a const, so its value is compiled into referencing assemblies. They see a
		/// change only after they are rebuilt.
		/// </summary>
		public const string Version = "1.0";
	}

	/// <summary>
	/// Marks a method that validates the relationships of an entity.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RelationshipDocAttribute : Attribute
	{
		private string version;
		private bool conditional;

		public RelationshipDocAttribute(string version)
		{
			this.version = version;
		}

		/// <summary>
		/// Set Conditional as a named argument where the attribute is applied.
		/// </summary>
		public bool Conditional
		{
			get { return conditional; }
			set { conditional = value; }
		}
	}
}
