/// <summary>
/// Phases of a transition, named In, Out, Hold and Prefetch.
/// </summary>
public enum SMTransitionState
{
    In,
    Out,
    Hold,
    Prefetch
}
