/*
 * Record pairing two Guids as Left and Right, compared by value.
 */
using System;

namespace Ralsara.Shared.Helpers.Classes
{
    public record GuidPair(Guid Left, Guid Right);
}
