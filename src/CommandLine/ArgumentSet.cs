using System.Collections.Generic;

namespace EvdaRo.SharpPlus.CommandLine
{
  public sealed class ArgumentSet
  {
    public string Command;
    public List<string> Arguments = new List<string>();
    public Dictionary<string, string> Flags = new Dictionary<string, string>();

    /// <summary>
    /// Fills Command from the first entry unless SkipCommand is set; entries starting with '-'
    /// become flags, all others plain arguments.
    /// </summary>
    public static ArgumentSet Parse(string[] Raw, bool SkipCommand)
    {
      ArgumentSet output = new ArgumentSet();

      if (Raw == null || Raw.Length < 1)
      {
        return output;
      }

      if (!SkipCommand)
      {
        output.Command = Raw[0];
      }

      for (long i = SkipCommand ? 0 : 1; i < Raw.Length; i++)
      {
        // Drops the leading '-' from a copy, leaving the caller's array as it was.
        if (Raw[i].StartsWith("-", System.StringComparison.Ordinal))
        {
          string Flag = Raw[i].Remove(0, 1);

          if (Flag.Contains("="))
          {
            // The value is all that follows the first '=', so "-a=b=c" stores a → b=c.
            string[] RawFlags = Flag.Split(new char[] { '=' }, 2);

            output.Flags[RawFlags[0]] = RawFlags[1];
          }
          else
          {
            // A flag without '=' is stored with a null value; a repeated flag keeps its last value.
            output.Flags[Flag] = null;
          }
        }
        else
        {
          output.Arguments.Add(Raw[i]);
        }
      }

      return output;
    }
  }
}
