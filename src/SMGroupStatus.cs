/// <summary>
/// Progress states of a level group, counting up from New at zero.
/// </summary>
public enum SMGroupStatus
{
    New = 0,
    Open,
    Visited,
    Done,
}
