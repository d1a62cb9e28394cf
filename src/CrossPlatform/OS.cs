/*
 * Bit-flag operating systems, combinable with OR to name several supported platforms.
 */
using System;

namespace EvdaRo.SharpPlus.CrossPlatform;

[Flags]
public enum OS
{
    Windows = 1,
    MacOS = 2,
    Linux = 4
}
