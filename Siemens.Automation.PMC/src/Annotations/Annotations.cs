using System;

namespace Siemens.Automation.PMC.Annotations
{
	/// <summary>
	/// When using a Publicly visible (inside or outside the assembly) method, in case
	/// this method is not used from inside the owning assembly, with ReSharper you get a 
	/// hint, that this method not used anywhere.
	/// 
	/// Using this attribute explicitly states, that the method may be used from other assemblies as well and
	/// you will not get the hint from above.
	/// </summary>
	[MeansImplicitUse]
	public sealed class PublicAPIAttribute : Attribute
	{
		/// <summary>
		/// Both constructors ignore their arguments; the comment overload exists only so a note can
		/// be written at the usage site.
		/// </summary>
		public PublicAPIAttribute()
		{
			
		}

		public PublicAPIAttribute(string comment)
		{
			
		}
	}

	/// <summary>
	/// Rare attribute. If you set a parameter using this attribute, ReSharper will assume,
	/// that the method is not keeping a reference to the parameter after execution is complete.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
	public sealed class InstantHandleAttribute : Attribute
	{
		/// <summary>
		/// Carries no data; its presence on a parameter is the whole signal.
		/// </summary>
		public InstantHandleAttribute()
		{
			
		}
	}


    /// <summary>
    /// Method does nothing than calculating one or more return values
    /// depending on its arguments (no side-effects). If returns value
    /// is not used - result of method invocation (calling) is useless.
    /// </summary>
	[AttributeUsage( AttributeTargets.Method, Inherited = true)]
	public sealed class PureAttribute : Attribute
	{
		/// <summary>
		/// Marker only, so applying it changes nothing at runtime.
		/// </summary>
		public PureAttribute()
		{
			
		}
	}



}
