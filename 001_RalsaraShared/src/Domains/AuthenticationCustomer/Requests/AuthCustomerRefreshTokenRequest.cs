/*
 * Positional record pairing a customer Guid with a refresh token string.
 */
namespace Ralsara.Shared.Domains.AuthenticationCustomer.Requests;
public record AuthCustomerRefreshTokenRequest(Guid CustomerId, string RefreshToken) : IRequest, IAuthenticateCustomerRequest;
