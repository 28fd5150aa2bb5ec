namespace Ralsara.Shared.Domains.Outlet.Dtos;

/// <summary>A deal's timer; nothing in this app reads its fields.</summary>
public class OutletTimerDto
{
}
