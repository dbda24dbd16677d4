/*
 * Holds a fixed base date used by the startup XerParser.
 */
namespace Drarotro.Startup;
using System;

internal static class XerParser
{
    internal static readonly DateTime BaseDate = new (1899, 12, 30);
}
