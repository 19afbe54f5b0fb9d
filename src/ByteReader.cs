using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a language file of "key = value" lines. Blank lines and lines starting with // are
/// skipped, and \n in a value becomes a line break.
/// </summary>
public class ByteReader
{
    private readonly string[] lines;

    public ByteReader(TextAsset asset)
    {
        lines = Encoding.UTF8.GetString(asset.bytes).TrimStart('\uFEFF').Split('\n');
    }

    public Dictionary<string, string> ReadDictionary()
    {
        var dictionary = new Dictionary<string, string>();

        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            int separator = line.IndexOf('=');

            if (line.StartsWith("//") || separator <= 0)
                continue;

            string key = line.Substring(0, separator).Trim();
            dictionary[key] = line.Substring(separator + 1).Trim().Replace("\\n", "\n");
        }

        return dictionary;
    }
}
