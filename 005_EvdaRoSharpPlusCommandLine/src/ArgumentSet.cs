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
        // Rewrites the caller's array in place, dropping the leading '-'.
        if (Raw[i][0] == '-')
        {
          Raw[i] = Raw[i].Remove(0, 1);

          if (Raw[i].Contains("="))
          {
            // Only the text before the first '=' and after it up to any second '=' is kept, so
            // "-a=b=c" stores a → b.
            string[] RawFlags = Raw[i].Split(new char[] { '=' });

            output.Flags.Add(RawFlags[0], RawFlags[1]);
          }
          else
          {
            // A flag without '=' is stored with a null value.
            output.Flags.Add(Raw[i], null);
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
