/*
 * Record pairing two Guids with an integer Index, compared by value.
 */
using System;

namespace Ralsara.Shared.Helpers.Classes
{
    public record GuidPairIndex(Guid Left, Guid Right, int Index);
}
