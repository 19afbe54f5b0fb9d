/// <summary>
/// Holds a node's current process type and its progress fraction; NONE means idle.
/// </summary>
public class Process {
    public ProcessType type;
    public float progress;

    public Process() { }

    public bool IsBusy { get { return type != ProcessType.NONE; } }

    public void Init(ProcessType type) {
        this.type = type;
        progress = 0;
    }
}
