/// <summary>
/// One conversation: the localization keys of its lines, read in order.
/// </summary>
[System.Serializable]
public class DialogData
{
    public string[] lineKeys;

    private int nextLine;

    public DialogData(string[] lineKeys)
    {
        this.lineKeys = lineKeys;
    }

    /// <summary>
    /// True once every line has been read.
    /// </summary>
    public bool IsFinished
    {
        get { return lineKeys == null || nextLine >= lineKeys.Length; }
    }

    /// <summary>
    /// Key of the next line, or null when all lines are read.
    /// </summary>
    public string Next()
    {
        if (IsFinished)
            return null;

        return lineKeys[nextLine++];
    }
}
