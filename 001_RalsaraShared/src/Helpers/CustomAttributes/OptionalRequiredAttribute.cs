using System.ComponentModel.DataAnnotations;

namespace Ralsara.Shared.Helpers.CustomAttributes;

/// <summary>
/// This Required attribute is bound to the value of another property that is equal to true
/// Combine this with AllowEmptyString to override the type requirement setting and allow an empty or whitespace character
/// </summary>
public class OptionalRequiredAttribute : ValidationAttribute
{
    private readonly string _booleanPropertyName;

    public OptionalRequiredAttribute(string booleanPropertyName) => _booleanPropertyName = booleanPropertyName;

    public bool AllowEmptyString { get; set; }

    /// <summary>
    /// The controlling property is looked up by name on the validated object's type. An unknown
    /// name reports "Unknown property" instead of passing.
    /// </summary>
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        var field = validationContext.ObjectType.GetProperty(_booleanPropertyName);

        if (field == null)
            return new ValidationResult("Unknown property: " + _booleanPropertyName);

        // Only a bool property holding true makes the value required. A false, null or non-bool
        // property never does.
        var booleanProperty = field.GetValue(validationContext.ObjectInstance);

        //
        // If the optional property is true then value is required
        //

        if (booleanProperty as bool? == true)
        {
            if (value == null)
            {
                return ErrorResult(validationContext);
            }

            // Values that are not strings are only checked for null. A whitespace string passes
            // when AllowEmptyString is set.
            if (value is string s && !AllowEmptyString && string.IsNullOrWhiteSpace(s))
            {
                return ErrorResult(validationContext);
            }
        }

        return ValidationResult.Success;
    }

    /// <summary>
    /// A non-blank ErrorMessage takes priority; otherwise the message is "{DisplayName} is
    /// required.". Either way the error is tied to the validated member.
    /// </summary>
    private ValidationResult ErrorResult(ValidationContext context)
    {
        if (!string.IsNullOrWhiteSpace(ErrorMessage))
        {
            return new ValidationResult(ErrorMessage, new[] { context.MemberName! });
        }

        return new ValidationResult(context.DisplayName + " is required.", new[] { context.MemberName! });
    }
}
