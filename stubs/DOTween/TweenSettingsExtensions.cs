// Stand-in for DOTween's TweenSettingsExtensions: Sequence.Append, the one setting the scripts use.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Adds the tween at the end of the sequence; it no longer plays on its own.</summary>
        public static Sequence Append(this Sequence sequence, Tween tween)
        {
            DOTween.Nest(sequence, tween);
            return sequence;
        }
    }
}
