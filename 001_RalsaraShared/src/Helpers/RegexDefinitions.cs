/*
 * Collects regex patterns as string constants.
 */
namespace Ralsara.Shared.Helpers
{
    public class RegexDefinitions
    {
        /// <summary>
        /// Accepts only upper case, with an optional single space, for example "SW1A 1AA".
        /// </summary>
        public const string PostcodeUK = @"^[A-Z]{1,2}[0-9][0-9A-Z]? ?[0-9][A-Z]{2}$";
        public const string PasswordV1 = @"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d)(?=.*[!\""#$%&'()*+,\-.\/:;<=>?@\[\\\]^_`{|}~])[A-Za-z\d!\""#$%&'()*+,\-.\/:;<=>?@\[\\\]^_`{|}~]{8,}$";
        /// <summary>
        /// A negated class that matches any character other than a letter, digit, dash or
        /// underscore.
        /// </summary>
        public const string AlphanumericDashUnderline = @"[^a-zA-Z0-9-_]";
    }
}
