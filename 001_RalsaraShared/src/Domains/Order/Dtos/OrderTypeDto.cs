/*
 * Order type whose equality and hash use only Id, so instances with equal ids but different names
 * compare equal.
 */
namespace Ralsara.Shared.Domains.Order.Dtos;

public class OrderTypeDto : IEquatable<OrderTypeDto>
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string IconName { get; set; }

    public override bool Equals(object obj) => Equals(obj as OrderTypeDto);
    public bool Equals(OrderTypeDto other) => other is not null && Id == other.Id;
    public override int GetHashCode() => HashCode.Combine(Id);
    /// <summary>
    /// Uses EqualityComparer so that two nulls are equal and null against an instance is false
    /// without throwing.
    /// </summary>
    public static bool operator ==(OrderTypeDto left, OrderTypeDto right) => EqualityComparer<OrderTypeDto>.Default.Equals(left, right);
    public static bool operator !=(OrderTypeDto left, OrderTypeDto right) => !(left == right);
}
