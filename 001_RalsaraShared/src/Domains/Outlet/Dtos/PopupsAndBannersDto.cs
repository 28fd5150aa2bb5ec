/*
 * Holds up to three banner messages and one popup message for an outlet, together with a
 * timestamp.
 */
namespace Ralsara.Shared.Domains.Outlet.Dtos
{
    public class PopupsAndBannersDto
    {
        public Guid Id { get; set; }
        public string? BannerMessage1 { get; set; }
        public string? BannerMessage2 { get; set; }
        public string? BannerMessage3 { get; set; }
        public string? PopUpMessage { get; set; }
        public DateTimeOffset TimeStamp { get; set; }
        public Guid OutletId { get; set; }
    }
}
