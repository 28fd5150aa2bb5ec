/*
 * Names a subset of the standard HTTP status codes, with each member set to its numeric code.
 */
namespace Ralsara.Shared.Utils;
/// <see href="https://www.webfx.com/web-development/glossary/http-status-codes/"/>
public enum StatusCode
{
    OK = 200,
    Created = 201,
    Accepted = 202,
    NoContent = 204,
    BadRequest = 400,
    Forbidden = 403,
    NotFound = 404,
    MethodNotAllowed = 405,
    Conflict = 409,
    Gone = 410,
    InternalServerError = 500,
    NotImplemented = 501,
}
