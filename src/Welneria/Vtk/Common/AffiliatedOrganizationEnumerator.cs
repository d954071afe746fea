/*
 * Wraps the enumerator taken from the collection's IEnumerable implementation so that Current
 * returns AffiliatedOrganization without a cast at the call site. Every public and explicit
 * interface member forwards to that single base enumerator.
 */
using System.Collections;
using System.Data.SqlClient;
using Welneria.Fennodex.Utility;
using Welneria.Vtk.DataClasses;
using Welneria.Vtk.Kernel.Common;

namespace Welneria.Vtk.Common
{
	/// <summary>
	/// Strongly typed enumerator for the AffiliatedOrganizationCollection.
	/// </summary>

	#region To make InlineAccessor Generic
	public class AffiliatedOrganizationEnumerator : System.Collections.IEnumerator
	{
		private System.Collections.IEnumerator baseEnumerator;
		private System.Collections.IEnumerable temp;
		public AffiliatedOrganizationEnumerator(AffiliatedOrganizationCollection mappings)
		{
			// The cast makes GetEnumerator resolve through the interface rather than the
			// collection's own new GetEnumerator, which constructs this class. Calling that one
			// here would recurse.
			temp = (IEnumerable) (mappings);
			baseEnumerator = temp.GetEnumerator();
		}
		public AffiliatedOrganization Current
		{
			get
			{
				// Throws InvalidCastException if the list holds an item of another type.
				return ((AffiliatedOrganization)(baseEnumerator.Current));
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return(baseEnumerator.Current);
			}
		}

		public bool MoveNext()
		{
			return baseEnumerator.MoveNext();
		}

		bool IEnumerator.MoveNext()
		{
			return baseEnumerator.MoveNext();
		}

		public void Reset()
		{
			baseEnumerator.Reset();
		}

		void IEnumerator.Reset()
		{
			baseEnumerator.Reset();
		}

	}
	#endregion
}
