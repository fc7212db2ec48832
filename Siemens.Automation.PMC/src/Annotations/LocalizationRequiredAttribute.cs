using System;

namespace Siemens.Automation.PMC.Annotations 
{
  /// <summary> Indicates that marked element should be localized or not </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class LocalizationRequiredAttribute : Attribute {
    /// <summary>
    /// With no argument, the element is marked as needing localization.
    /// </summary>
    public LocalizationRequiredAttribute() : this(true) {}
    public LocalizationRequiredAttribute(bool required) { Required = required; }

    /// <summary> true if element should be localized; false otherwise </summary>
    [UsedImplicitly] public bool Required { get; private set; }

    /// <summary>
    /// Equality depends only on Required, but the hash comes from Attribute, so equal instances are
    /// not guaranteed to give equal hashes.
    /// </summary>
    public override bool Equals(object obj) {
      LocalizationRequiredAttribute attribute = obj as LocalizationRequiredAttribute;
      return attribute != null && attribute.Required == Required;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }
  }

  /// <summary> Indicates that marked method builds string by format pattern and (optional) arguments. 
  /// Parameter, which contains format string, should be given in constructor. 
  /// The format string should be in <see cref="string.Format(IFormatProvider,string,object[])"/> - like form </summary>
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method,
    AllowMultiple = false, Inherited = true)]
  public sealed class StringFormatMethodAttribute : Attribute {
    public StringFormatMethodAttribute(string formatParameterName) {
      FormatParameterName = formatParameterName;
    }

    /// <summary>
    /// Specifies which parameter of an annotated method should be treated as format-string
    /// </summary>
    [UsedImplicitly] public string FormatParameterName { get; private set; }
  }

  /// <summary>
  /// Marks a parameter that takes the caller's member name, for checking by tools.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
  public sealed class InvokerParameterNameAttribute : Attribute {}

  /// <summary>
  /// Marks a method that raises property change notifications for tooling. A parameterless use
  /// means the name comes from the caller.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute {
    public NotifyPropertyChangedInvocatorAttribute() {}
    public NotifyPropertyChangedInvocatorAttribute(string parameterName) {
      ParameterName = parameterName;
    }

    [UsedImplicitly] public string ParameterName { get; private set; }
  }

  /// <summary> Indicates that the value of the marked element could be <c>null</c> sometimes,
  /// so checking for <c>null</c> is required before its usage </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
  public sealed class CanBeNullAttribute : Attribute {}

  /// <summary> Indicates that the value of the marked element could never be <c>null</c> </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
  public sealed class NotNullAttribute : Attribute {}

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
  public sealed class CannotApplyEqualityOperatorAttribute : Attribute {}

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  [BaseTypeRequired(typeof(Attribute))]
  public sealed class BaseTypeRequiredAttribute : Attribute {
    public BaseTypeRequiredAttribute(Type baseType) {
      BaseTypes = new[]{ baseType };
    }

    public Type[] BaseTypes { get; private set; }
  }
}
