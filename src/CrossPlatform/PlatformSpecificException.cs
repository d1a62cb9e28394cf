/*
 * Its constructor throws a new instance with a message unless Platform.Current is among the given
 * flags.
 */
using System;

namespace EvdaRo.SharpPlus.CrossPlatform;

public sealed class PlatformSpecificException : Exception
{
    public PlatformSpecificException(OS SupportedPlatform)
    {
        if ((SupportedPlatform&Platform.Current) is 0)
                throw new($"This Method Is Only Supported Under {SupportedPlatform}.");
    }
}
