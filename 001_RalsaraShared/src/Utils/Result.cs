/*
 * Carries the outcome of an operation as a success flag, a message and a status code, and
 * Result<T> adds a data payload. Factory methods build each case. Failures default to BadRequest
 * and the privilege case uses Forbidden.
 */
namespace Ralsara.Shared.Utils;

public class Result
{
    public bool Success { get; set; }
    public string Message { get; set; } = "";
    public StatusCode StatusCode { get; set; } = StatusCode.OK;

    public bool IsSuccess() => Success;
    public bool IsNotSuccess() => !Success;

    /// <summary>
    /// Ok leaves StatusCode at its OK default, so a bare new Result is unsuccessful yet still
    /// reports OK.
    /// </summary>
    public static Result Ok() => new() { Success = true };
    public static Result Fail() => new() { StatusCode = StatusCode.BadRequest };
    public static Result Fail(string message) => new() { StatusCode = StatusCode.BadRequest, Message = message };
    public static Result FailMessage(string message) => Fail(message);
    public static Result InsufficientPrivilege() => new() { StatusCode = StatusCode.Forbidden, Message = "Insufficient privilege!" };
}

public class Result<T> : Result
{
    public T Data { get; set; } = default!;

    /// <summary>
    /// The new modifier hides the base factories so that they return Result&lt;T&gt;. Ok here
    /// leaves Data at its default.
    /// </summary>
    public static new Result<T> Ok() => new() { Success = true };
    public static Result<T> OkData(T data) => new() { Success = true, Data = data };
    public static new Result<T> Fail() => new() { StatusCode = StatusCode.BadRequest };
    public static new Result<T> Fail(string message) => new() { StatusCode = StatusCode.BadRequest, Message = message };
    public static new Result<T> FailMessage(string message) => Fail(message);
    public static new Result<T> InsufficientPrivilege() => new() { StatusCode = StatusCode.Forbidden, Message = "Insufficient privilege!" };
}
